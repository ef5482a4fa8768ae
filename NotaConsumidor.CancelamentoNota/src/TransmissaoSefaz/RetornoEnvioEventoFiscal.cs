/*
 * Turns the Sefaz reply to an event lot, or a failure before the reply, into one status with a
 * message. Codes are checked through CodigosRespostaSefaz in a fixed order, and the first match
 * wins. Only an approved event gets a protocol and the procEventoNFe document. Any exception while
 * classifying becomes an Erro status instead of leaving the constructor.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz.ObjetosDeValor;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;

namespace NotaConsumidor.CancelamentoNota.TransmissaoSefaz
{
    /// <summary>
    /// Classifica o retorno da Sefaz para um evento fiscal. Os dois casos específicos de rejeição
    /// (duplicidade e fora do prazo) também contam como rejeitados.
    /// </summary>
    public class RetornoEnvioEventoFiscal
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once, by a constructor; every Foi and OcorreuErro property is derived from it.
        /// </summary>
        internal StatusEnvioEventoFiscal StatusEnvio { get; private set; }

        public bool OcorreuErro { get { return StatusEnvio == StatusEnvioEventoFiscal.Erro; } }

        public bool FoiAutorizado { get { return StatusEnvio == StatusEnvioEventoFiscal.Autorizado; } }

        public bool FoiRejeitado
        {
            get
            {
                return StatusEnvio == StatusEnvioEventoFiscal.Rejeitado ||
                       StatusEnvio == StatusEnvioEventoFiscal.RejeitadoDuplicidade ||
                       StatusEnvio == StatusEnvioEventoFiscal.RejeitadoForaDoPrazo;
            }
        }

        public bool FoiRejeitadoDuplicidade { get { return StatusEnvio == StatusEnvioEventoFiscal.RejeitadoDuplicidade; } }

        public bool FoiRejeitadoForaDoPrazo { get { return StatusEnvio == StatusEnvioEventoFiscal.RejeitadoForaDoPrazo; } }

        public string Motivo { get; private set; }

        public string Protocolo { get; private set; }

        /// <summary>
        /// procEventoNFe (evento assinado mais o retEvento); só no evento homologado.
        /// </summary>
        public XmlDocument XmlProcEvento { get; private set; }

        internal RetornoEnvioEventoFiscal(XmlDocument xmlEventoAssinado, InfConsultaWs<TEnvEvento, TRetEnvEvento> infConsulta)
        {
            try
            {
                var retorno = infConsulta.ObjetoRetornado;
                // Fora do lote processado (128) não há retEvento: vale o código do lote.
                var retEvento = retorno.retEvento == null ? null : retorno.retEvento.FirstOrDefault();
                // With a retEvento both the code and the reason come from it; without one, both
                // come from the lot. For example, a null retEvento list gives a Motivo built from
                // retorno.cStat and retorno.xMotivo.
                var cStat = retEvento == null ? retorno.cStat : retEvento.infEvento.cStat;
                Motivo = string.Format("Código SEFAZ: {0}. {1}", cStat, retEvento == null ? retorno.xMotivo : retEvento.infEvento.xMotivo);

                // If this branch is reached without a retEvento, the nProt read throws and the
                // catch turns the result into Erro.
                if (CodigosRespostaSefaz.EventoFiscal.Homologado(cStat))
                {
                    StatusEnvio = StatusEnvioEventoFiscal.Autorizado;
                    Protocolo = retEvento.infEvento.nProt;
                    XmlProcEvento = ObterXmlProcEvento(xmlEventoAssinado, infConsulta.XmlRetornado);
                }
                else if (CodigosRespostaSefaz.EventoFiscal.DuplicidadeDeEvento(cStat))
                    StatusEnvio = StatusEnvioEventoFiscal.RejeitadoDuplicidade;
                else if (CodigosRespostaSefaz.EventoFiscal.RejeitadoForaDoPrazo(cStat))
                    StatusEnvio = StatusEnvioEventoFiscal.RejeitadoForaDoPrazo;
                else
                    StatusEnvio = StatusEnvioEventoFiscal.Rejeitado;
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro processando retorno do evento da Sefaz. {0}. {1}", infConsulta, ex);
                StatusEnvio = StatusEnvioEventoFiscal.Erro;
                Motivo = string.Format("Erro ao processar resposta da sefaz. {0}", ex.Message);
            }
        }

        /// <summary>
        /// Used when sending failed before any reply, with the exception's message as the reason.
        /// </summary>
        internal RetornoEnvioEventoFiscal(NotaDoConsumidorException erro)
        {
            StatusEnvio = StatusEnvioEventoFiscal.Erro;
            Motivo = erro.Message;
        }

        /// <summary>
        /// procEventoNFe com o evento enviado (assinado) e o retEvento recebido.
        /// </summary>
        private static XmlDocument ObterXmlProcEvento(XmlDocument xmlEventoAssinado, XmlDocument xmlRetornado)
        {
            var xmlProcEvento = new XmlDocument();
            // The new root copies the versao attribute of the signed event's root.
            xmlProcEvento.LoadXml(string.Format("<procEventoNFe versao='{0}' xmlns=\"http://www.portalfiscal.inf.br/nfe\"></procEventoNFe>", xmlEventoAssinado.DocumentElement.GetAttribute("versao")));
            // ImportNode is needed because nodes from another XmlDocument cannot be appended
            // directly. The deep copy brings the whole signed event, signature included.
            xmlProcEvento.DocumentElement.AppendChild(xmlProcEvento.ImportNode(xmlEventoAssinado.DocumentElement, true));
            // Takes the first retEvento element of the raw reply, after the event, matching the
            // order of the object model above.
            xmlProcEvento.DocumentElement.AppendChild(xmlProcEvento.ImportNode(xmlRetornado.GetElementsByTagName("retEvento").Item(0), true));
            return xmlProcEvento;
        }

        public override string ToString()
        {
            return string.Format("Status do Envio: {0} Motivo: {1} Protocolo: {2}", StatusEnvio, Motivo, Protocolo);
        }
    }
}
