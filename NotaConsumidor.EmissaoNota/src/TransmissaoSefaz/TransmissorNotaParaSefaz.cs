/*
 * Sends a prepared NFC-e batch to the Sefaz web service and answers with a RetornoEnvioNFCe. The
 * web-service configuration is chosen by the note's environment and state. The call sends both the
 * batch object and its XML, and RetornoEnvioNFCe classifies the reply. Exceptions from these
 * steps, including the wrapped error the classifier rethrows, become error results instead of
 * escaping.
 */
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor;
using System;
using System.Reflection;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    class TransmissorNotaParaSefaz : ITransmissorNotaParaSefaz
    {
        private readonly ConfiguracaoEmissaoNotaWsFactory configuracaoEmissaoNotaWsFactory;
        private readonly IComunicadorWebService comunicadorWs;
        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public TransmissorNotaParaSefaz(ConfiguracaoEmissaoNotaWsFactory configuracaoEmissaoNotaWsFactory, IComunicadorWebService comunicadorWs)
        {
            this.configuracaoEmissaoNotaWsFactory = configuracaoEmissaoNotaWsFactory;
            this.comunicadorWs = comunicadorWs;
        }

        public RetornoEnvioNFCe Transmitir(XmlDeLote xmlDeLote)
        {

            try
            {
                logger.DebugFormat("Iniciando transmissão da nota {0} para Sefaz.", xmlDeLote.Nota);

                var configuracaoWs = this.configuracaoEmissaoNotaWsFactory.CriarParaEnvioNota(xmlDeLote.Nota.TipoAmbiente, xmlDeLote.Nota.Estado);
                // The reply is typed as ITRetEnviNFe and carries the sent and returned XML that
                // RetornoEnvioNFCe reads for the merged document and for Raygun reports.
                var informacoesDaConsulta = this.comunicadorWs.EfetuarChamada<TEnviNFe, ITRetEnviNFe>(configuracaoWs, xmlDeLote.Lote, xmlDeLote.XmlDoLote);

                logger.Debug("Transmissão realizada com sucesso. Tratando retorno...");
                return new RetornoEnvioNFCe(xmlDeLote, informacoesDaConsulta);
            }
            catch (ErroAposComunicacaoSefazException ex)
            {
                logger.ErrorFormat("Erro após realizar transmissão da nota {0} para a Sefaz. {1}", xmlDeLote.Nota, ex);
                // This result keeps DestinoNumeracao at Autorizacao.
                return new RetornoEnvioNFCe(ex);
            }
            catch (NotaDoConsumidorException ex)
            {
                logger.ErrorFormat("Erro realizando transmissão da nota {0} para a Sefaz. {1}", xmlDeLote.Nota, ex);
                // This result sends the number to Invalidacao.
                return new RetornoEnvioNFCe(ex);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro inesperado ao transmitir da nota {0} para a Sefaz. {1}", xmlDeLote.Nota, ex);
                // Other exceptions are wrapped first; the static type of the wrapped object
                // decides which RetornoEnvioNFCe constructor runs.
                return new RetornoEnvioNFCe(ErroDeTransmissao.ErroInesperadoAoTransmitirNotaParaSefaz(ex));
            }
        }
    }
}
