/*
 * Runs each consolidator from the injected list, in list order, over the same NFC-e note, and each
 * one changes that shared object. The outcome is wrapped in a RetornoConsolidacao. The status is
 * Sucesso when every consolidator finishes, or Erro with the exception message when one throws.
 * The first exception stops the loop, so later consolidators are skipped and earlier changes stay
 * on the note.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores;

namespace NotaConsumidor.EmissaoNota.Consolidacao
{
    internal class ConsolidadorNFCe : IConsolidadorNFCe
    {
        private readonly IList<IConsolidadorInformacoesNFCe> listaDeConsolidadores;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConsolidadorNFCe(IList<IConsolidadorInformacoesNFCe> listaDeConsolidadores)
        {
            this.listaDeConsolidadores = listaDeConsolidadores;
        }

        public RetornoConsolidacao Consolidar(TNFev2 nfce)
        {
            try
            {
                logger.DebugFormat("Iniciando a consolidação da nota {0}", nfce);

                foreach (var consolidador in listaDeConsolidadores)
                {
                    consolidador.Consolidar(nfce);
                }

                logger.DebugFormat("Consolidação realizada com sucesso.");

                return new RetornoConsolidacao(StatusConsolidacaoNota.Sucesso, "Consolidação realizada com sucesso");
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Erro ao realizar a consolidação da nota {0}. {1}", nfce, exception);
                // The exception is not rethrown, so callers learn of a failure only by checking
                // OcorreuErro or the status on the returned object.
                return new RetornoConsolidacao(StatusConsolidacaoNota.Erro, exception.Message);
            }
        }
    }
}
