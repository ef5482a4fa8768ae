/*
 * Turns the outcome of one voiding request into a status and a reason text, plus the protocol and
 * procInutNFe document when it is approved. One constructor reads the SEFAZ answer; the other
 * wraps an exception raised before any answer was read. FoiAutorizado and FoiRejeitado both derive
 * from StatusEnvio, so an Erro result answers false to both.
 */
using System;
using System.Reflection;
using System.Xml;
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz.ObjetosDeValor;

namespace NotaConsumidor.InutilizacaoNota.TransmissaoSefaz
{
    internal enum StatusEnvioInutilizacao
    {
        Autorizado = 1,
        Rejeitado = 2,
        Erro = 3
    }

    /// <summary>
    /// Classifica o retorno da Sefaz para uma inutilização: homologada (102), rejeitada (qualquer
    /// outro código) ou erro de comunicação, que não é nenhum dos dois.
    /// </summary>
    public class RetornoEnvioInutilizacao
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal StatusEnvioInutilizacao StatusEnvio { get; private set; }

        public bool FoiAutorizado { get { return StatusEnvio == StatusEnvioInutilizacao.Autorizado; } }

        public bool FoiRejeitado { get { return StatusEnvio == StatusEnvioInutilizacao.Rejeitado; } }

        public string Motivo { get; private set; }

        public string Protocolo { get; private set; }

        /// <summary>
        /// procInutNFe (pedido assinado mais o retInutNFe); só na inutilização homologada.
        /// </summary>
        public XmlDocument XmlInutilizacao { get; private set; }

        internal RetornoEnvioInutilizacao(XmlDocument xmlInutilizacaoAssinado, InfConsultaWs<TInutNFe, TRetInutNFe> infConsulta)
        {
            try
            {
                // A missing answer object or infInut throws here and ends in the catch as Erro.
                var infInut = infConsulta.ObjetoRetornado.infInut;
                // Motivo is filled before the code is classified, so rejections carry it too. For
                // example, cStat 102 gives "Código SEFAZ: 102. " followed by the xMotivo text.
                Motivo = string.Format("Código SEFAZ: {0}. {1}", infInut.cStat, infInut.xMotivo);

                if (CodigosRespostaSefaz.Inutilizacao.Homologada(infInut.cStat))
                {
                    StatusEnvio = StatusEnvioInutilizacao.Autorizado;
                    Protocolo = infInut.nProt;
                    // The procInutNFe is built from the signed request as it was sent, not
                    // serialized again from the object.
                    XmlInutilizacao = ObterXmlProcInutilizacao(xmlInutilizacaoAssinado, infConsulta.XmlRetornado);
                }
                else
                {
                    StatusEnvio = StatusEnvioInutilizacao.Rejeitado;
                }
            }
            catch (Exception ex)
            {
                // Any failure in this block ends as Erro with a new Motivo, including one while
                // building procInutNFe after the status was already Autorizado. Protocolo keeps
                // any value already assigned.
                logger.ErrorFormat("Erro processando retorno da inutilização da Sefaz. {0}. {1}", infConsulta, ex);
                StatusEnvio = StatusEnvioInutilizacao.Erro;
                Motivo = string.Format("Erro ao processar resposta da sefaz. {0}", ex.Message);
            }
        }

        internal RetornoEnvioInutilizacao(NotaDoConsumidorException erro)
        {
            StatusEnvio = StatusEnvioInutilizacao.Erro;
            Motivo = erro.Message;
        }

        private static XmlDocument ObterXmlProcInutilizacao(XmlDocument xmlInutilizacaoAssinado, XmlDocument xmlRetornado)
        {
            var xmlProc = new XmlDocument();
            // The wrapper takes its versao from the signed request's root and uses the nfe
            // namespace. ImportNode deep-copies both roots, request first and answer second,
            // because nodes cannot be appended across documents.
            xmlProc.LoadXml(string.Format("<procInutNFe versao='{0}' xmlns=\"http://www.portalfiscal.inf.br/nfe\"></procInutNFe>", xmlInutilizacaoAssinado.DocumentElement.GetAttribute("versao")));
            xmlProc.DocumentElement.AppendChild(xmlProc.ImportNode(xmlInutilizacaoAssinado.DocumentElement, true));
            xmlProc.DocumentElement.AppendChild(xmlProc.ImportNode(xmlRetornado.DocumentElement, true));
            return xmlProc;
        }

        public override string ToString()
        {
            return string.Format("Status do Envio: {0} Motivo: {1} Protocolo: {2}", StatusEnvio, Motivo, Protocolo);
        }
    }
}
