/*
 * Turns the reply to a SEFAZ situation query into a status and the fields a caller needs. The main
 * constructor tests cStat against CodigosRespostaSefaz predicates in order; the first match
 * decides the status and which fields are filled, and anything unmatched becomes Rejeitado. A
 * second constructor builds an Erro result from an exception. The Foi* flags all read the one
 * private status, and two static helpers copy the protocol and cancellation event out of the raw
 * reply XML.
 */
using System;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor;
using log4net;
using System.Reflection;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using System.Xml;
using System.Linq;
using System.Text;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    public class RetornoEnvioConsultaSituacaoNota
    {
        /// <summary>
        /// One log4net logger per declaring type, found through reflection.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private StatusConsultaNFe StatusConsulta { get; set; }

        public bool FoiAutorizado { get { return StatusConsulta == StatusConsultaNFe.Autorizada; } }

        public bool NaoFoiLocalizada { get { return StatusConsulta == StatusConsultaNFe.NaoLocalizada; } }

        public bool FoiDenegado { get { return StatusConsulta == StatusConsultaNFe.Denegada; } }

        public bool FoiRejeitada { get { return StatusConsulta == StatusConsultaNFe.Rejeitado; } }

        public bool FoiCancelada { get { return StatusConsulta == StatusConsultaNFe.Cancelada; } }

        /// <summary>
        /// Groups SefazParalizada and RejeitadaReconhecimentoCertificado under one flag.
        /// </summary>
        public bool SefazEstaComProblemas { get { return StatusConsulta == StatusConsultaNFe.SefazParalizada || StatusConsulta == StatusConsultaNFe.RejeitadaReconhecimentoCertificado; } }

        public bool OcorreuErro { get { return StatusConsulta == StatusConsultaNFe.Erro; } }

        public string Protocolo { get; set; }

        public string Motivo { get; set; }

        public string MensagemFinal { get; set; }

        public string Chave { get; set; }

        public string DigVal { get; set; }

        /// <summary>
        /// Holds the raw dhRecbto text, not a parsed DateTime, so the offset SEFAZ sent is kept and
        /// the DateTime.Now fallback never applies here.
        /// </summary>
        public string DataAutorizacao { get; set; }

        public XmlDocument XmlProtNFe { get; set; }

        public RetornoEnvioConsultaDadosCancelamento DadosCancelamento { get; set; }

        internal RetornoEnvioConsultaSituacaoNota(InfConsultaWs<TConsSitNFev2, TRetConsSitNFev2> infConsulta)
        {
            // Any exception inside, such as a missing protNFe, no matching cancellation event or a
            // missing XML node, is logged and rethrown through ErroAoProcessarResposta.
            try
            {
                TRetConsSitNFev2 retorno = infConsulta.ObjetoRetornado;
                if (CodigosRespostaSefaz.Nota.Autorizada(retorno.cStat))
                {
                    // The authorized, denied and cancelled branches read protNFe.infProt directly,
                    // so a reply without it throws into the catch below.
                    TProtNFeInfProtBase resultado = retorno.protNFe.infProt;
                    this.StatusConsulta = StatusConsultaNFe.Autorizada;
                    Chave = resultado.chNFe;
                    Protocolo = resultado.nProt;
                    DigVal = resultado.digVal;
                    Motivo = resultado.xMotivo;
                    // Only this branch copies xMsg; denied and cancelled results leave
                    // MensagemFinal null.
                    MensagemFinal = resultado.xMsg;
                    DataAutorizacao = resultado.dhRecbtoFuso;
                    XmlProtNFe = ObterXmlProc(infConsulta);
                }
                else if (CodigosRespostaSefaz.Nota.Denegada(retorno.cStat))
                {
                    TProtNFeInfProtBase resultado = retorno.protNFe.infProt;
                    this.StatusConsulta = StatusConsultaNFe.Denegada;
                    Chave = resultado.chNFe;
                    Protocolo = resultado.nProt;
                    DigVal = resultado.digVal;
                    Motivo = resultado.xMotivo;
                    DataAutorizacao = resultado.dhRecbtoFuso;
                    XmlProtNFe = ObterXmlProc(infConsulta);
                }
                else if (CodigosRespostaSefaz.Nota.EstaCancelada(retorno.cStat))
                {
                    TProtNFeInfProtBase resultado = retorno.protNFe.infProt;
                    // Takes the first attached event whose tpEvento is 110111, the same filter the
                    // XPath in ObterXmlCancelamento uses; with no such event or no event list,
                    // First throws.
                    TRetEventoInfEvento resultadoCancelamento = retorno.procEventoNFe.First(x => x.evento.infEvento.tpEvento == 110111).retEvento.infEvento;
                    StatusConsulta = StatusConsultaNFe.Cancelada;
                    Chave = resultado.chNFe;
                    Protocolo = resultado.nProt;
                    DigVal = resultado.digVal;
                    Motivo = resultado.xMotivo;
                    DataAutorizacao = resultado.dhRecbtoFuso;
                    XmlProtNFe = ObterXmlProc(infConsulta);
                    // The cancellation keeps the event's own reason and protocol, separate from
                    // the authorization's Motivo and Protocolo above.
                    DadosCancelamento = new RetornoEnvioConsultaDadosCancelamento(resultadoCancelamento.xMotivo, resultadoCancelamento.nProt, ObterXmlCancelamento(infConsulta));
                }
                else if (CodigosRespostaSefaz.Nota.NaoLocalizada(retorno.cStat))
                {
                    // From here on only the reply-level xMotivo is kept; Chave, Protocolo and
                    // XmlProtNFe stay null.
                    this.StatusConsulta = StatusConsultaNFe.NaoLocalizada;
                    Motivo = retorno.xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.SefazParalizada(retorno.cStat))
                {
                    this.StatusConsulta = StatusConsultaNFe.SefazParalizada;
                    Motivo = retorno.xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.FalhaReconhecimentoDoCertificado(retorno.cStat))
                {
                    this.StatusConsulta = StatusConsultaNFe.RejeitadaReconhecimentoCertificado;
                    Motivo = retorno.xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.ErroNaoCatalogado(retorno.cStat))
                {
                    this.StatusConsulta = StatusConsultaNFe.Erro;
                    Motivo = retorno.xMotivo;
                }
                else
                {
                    StatusConsulta = StatusConsultaNFe.Rejeitado;
                    Motivo = retorno.xMotivo;
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro processando retorno da Sefaz. {0}. {1}", infConsulta, ex);
                throw ErroDeTransmissao.ErroAoProcessarResposta(infConsulta, ex);
            }
        }

        /// <summary>
        /// Builds a result from an exception instead of a reply: status Erro, the message as
        /// Motivo, every other field null.
        /// </summary>
        internal RetornoEnvioConsultaSituacaoNota(Dominio.Erros.NotaDoConsumidorException erro)
        {
            this.StatusConsulta = StatusConsultaNFe.Erro;
            Motivo = erro.Message;
        }

        private static XmlDocument ObterXmlProc(InfConsultaWs<TConsSitNFev2, TRetConsSitNFev2> infConsulta)
        {
            // Matches protNFe by name anywhere in the reply and takes the first; with none,
            // Item(0) is null and the call throws inside the constructor's try.
            var nf = infConsulta.XmlRetornado.GetElementsByTagName("protNFe");
            var document = new XmlDocument();
            // Reloading OuterXml gives a separate document, detached from the reply.
            document.LoadXml(nf.Item(0).OuterXml);
            return document;
        }

        private static XmlDocument ObterXmlCancelamento(InfConsultaWs<TConsSitNFev2, TRetConsSitNFev2> infConsulta)
        {
            // XPath matches an unprefixed name only in no namespace, so the NF-e namespace is
            // bound to ns.
            XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(infConsulta.XmlRetornado.NameTable);
            nameSpaceManager.AddNamespace("ns", @"http://www.portalfiscal.inf.br/nfe");
            // Compares tpEvento with 110111 as a number and takes the first matching
            // procEventoNFe; if none matches, node is null and the load below throws.
            var node = infConsulta.XmlRetornado.SelectSingleNode("//ns:procEventoNFe[ns:evento/ns:infEvento/ns:tpEvento=110111]", nameSpaceManager);
            var document = new XmlDocument();
            document.LoadXml(node.OuterXml);
            return document;
        }

        /// <summary>
        /// Motivo and MensagemFinal are not printed; a null DadosCancelamento concatenates as empty
        /// text.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("StatusConsulta: " + this.StatusConsulta);
            sb.AppendLine("Chave: " + this.Chave);
            sb.AppendLine("Protocolo: " + this.Protocolo);
            sb.AppendLine("DigVal: " + this.DigVal);
            sb.AppendLine("DataHoraAutorizacao: " + this.DataAutorizacao);
            sb.AppendLine("XML: " + (this.XmlProtNFe != null ? this.XmlProtNFe.OuterXml : String.Empty));
            sb.AppendLine("Dados do Cancelamento: " + this.DadosCancelamento);
            return sb.ToString();
        }
    }
}
