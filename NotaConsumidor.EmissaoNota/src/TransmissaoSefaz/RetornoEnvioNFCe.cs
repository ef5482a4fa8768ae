/*
 * Turns a Sefaz reply to an NFC-e submission into one outcome for the emission flow. The main
 * constructor picks a single status code from the batch reply or from its protocol, then runs an
 * ordered chain of CodigosRespostaSefaz checks. The first match sets StatusDoEnvio, Descricao and
 * DestinoNumeracao and counts a metric. Every outcome except authorization and denial also reports
 * an event to Raygun with the sent and returned XML. Authorized and denied notes also get the
 * protocol, digest, key, receipt time and a merged nfeProc document. The two exception
 * constructors cover failed transmissions and use the exception message as Descricao.
 */
using NotaConsumidor.Dominio.Erros;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Belririx.Core._4._0.Extensions;
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor;
using NotaConsumidor.Dominio.ControleNumeracao;
using Varejo.Core.Estatisticas;

 
using Mindscape.Raygun4Net;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    class RetornoEnvioNFCe
    {
        #region Atributos
        private StatusEnvioNota _statusDoEnvio;
        private DestinoNumeracao _destinoNumeracao;
        private string _chave;
        private string _descricao;
        private string _mensagemFinal;
        private string _digVal;
        private string _protocolo;
        private string _dataAutorizacao;
        private XmlDocument _xmlProcNfe;
        #endregion

        #region Propriedades

        /// <summary>
        /// Set only inside this class. Every constructor assigns it, and the boolean properties
        /// below are all computed from it.
        /// </summary>
        internal StatusEnvioNota StatusDoEnvio { get { return _statusDoEnvio; } private set { _statusDoEnvio = value; } }
        public DestinoNumeracao DestinoNumeracao { get { return _destinoNumeracao; } set { _destinoNumeracao = value; } } // Destino (autorização ou inutilização) que deve ser dado ao número da nota gerado para esta consulta.
        public string Chave { get { return _chave; } private set { _chave = value; } }
        public string Descricao { get { return _descricao; } private set { _descricao = value; } }
        /// <summary>
        /// Filled only on authorization, from the protocol's xMsg; it stays null for every other
        /// outcome.
        /// </summary>
        public string MensagemFinal { get { return _mensagemFinal; } private set { _mensagemFinal = value; } }
        public string DigVal { get { return _digVal; } private set { _digVal = value; } }
        public string Protocolo { get { return _protocolo; } private set { _protocolo = value; } }
        public string DataAutorizacao { get { return _dataAutorizacao; } set { _dataAutorizacao = value; } }
        public XmlDocument XmlProcNFe { get { return _xmlProcNfe; } private set { _xmlProcNfe = value; } }
        public bool FoiAutorizado { get { return StatusDoEnvio == StatusEnvioNota.Autorizada; } }
        public bool FoiDenegado { get { return StatusDoEnvio == StatusEnvioNota.Denegada; } }

        /// <summary>
        /// Covers the generic rejection and both duplicate rejections. The certificate-failure and
        /// Sefaz-halted statuses are not counted here.
        /// </summary>
        public bool FoiRejeitado { get { return StatusDoEnvio == StatusEnvioNota.Rejeitada || 
                                                StatusDoEnvio == StatusEnvioNota.RejeitadaDuplicDiferencaChaveAcesso ||
                                                StatusDoEnvio == StatusEnvioNota.RejeitadaDuplicMesmaChaveAcesso;
                                           } }
        /// <summary>
        /// True only for the Sefaz-halted status. Both exception constructors set that status too,
        /// so failed transmissions also report OcorreuErro.
        /// </summary>
        public bool OcorreuErro { get { return StatusDoEnvio == StatusEnvioNota.RejeitadaSefazParalizada; } }
        public bool FoiRejeitadoMesmaChaveAcesso { get { return StatusDoEnvio == StatusEnvioNota.RejeitadaDuplicMesmaChaveAcesso; } }
        public bool FoiRejeitadoDiferencaChaveAcesso { get { return StatusDoEnvio == StatusEnvioNota.RejeitadaDuplicDiferencaChaveAcesso; } }
        /// <summary>
        /// Groups the certificate-failure and Sefaz-halted statuses; both exception constructors
        /// also make this true.
        /// </summary>
        public bool SefazEstaComProblemas { get { return (StatusDoEnvio == StatusEnvioNota.RejeitadaSefazParalizada || StatusDoEnvio == StatusEnvioNota.RejeitadaReconhecimentoCertificado); } }

        #endregion

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Métodos

        /// <summary>
        /// Expects xmlDeLote.Nota and informacoesDaConsulta.ObjetoRetornado to be present. Any
        /// exception while reading them or classifying the reply is reported, logged and rethrown
        /// as a processing error.
        /// </summary>
        internal RetornoEnvioNFCe(XmlDeLote xmlDeLote, InfConsultaWs<TEnviNFe, ITRetEnviNFe> informacoesDaConsulta)
		{
            try
            {
                TNFev2 nfceEnviada = xmlDeLote.Nota;

                ITRetEnviNFe retornoNotaEnviada = informacoesDaConsulta.ObjetoRetornado;

                // Replaces a missing protNFe or infProt with a blank protocol so the field reads
                // below do not hit a null protocol object.
                TProtNFeInfProtBase protocoloNota =
                    (retornoNotaEnviada.protNFeBase == null) || (retornoNotaEnviada.protNFeBase.infProt == null)
                        ? new TProtNFeInfProtv2()
                        : retornoNotaEnviada.protNFeBase.infProt;

                // The batch-level code is used unless the batch counts as successfully processed
                // and the protocol carries its own code. For example, a processed batch whose
                // protocol has code P yields P, while a batch with a non-success code L yields L
                // even when a protocol is present.
                var cStat = !CodigosRespostaSefaz.Lote.ProcessadoComSucesso(retornoNotaEnviada.cStat) || !protocoloNota.cStat.HasValue() ? retornoNotaEnviada.cStat : protocoloNota.cStat;
                // The protocol's reason is used first, and the batch's reason when the protocol's
                // is null.
                var xMotivo = protocoloNota.xMotivo ?? retornoNotaEnviada.xMotivo;
                string cMsg = protocoloNota.cMsg;
                string xMsg = protocoloNota.xMsg;

                // Prefixes the code so it reaches Descricao: code C and reason R become "Código
                // SEFAZ: C. R". An empty or blank code adds no prefix.
                if (!string.IsNullOrWhiteSpace(cStat))
                {
                    xMotivo = $"Código SEFAZ: {cStat}. {xMotivo}";
                }

                logger.DebugFormat("cStat retornado: {0}", cStat);
                logger.DebugFormat("xMotivo retornado: {0}", xMotivo);
                logger.DebugFormat("cMsg retornado: {0}", cMsg);
                logger.DebugFormat("xMsg retornado: {0}", xMsg);

                // The checks run in this order and the first match wins, so a code accepted by two
                // predicates is classified by the earlier one.
                if (CodigosRespostaSefaz.Nota.Autorizada(cStat))
                {
                    logger.DebugFormat("Resposta de autorização");

                    NotificarStatsd(nfceEnviada, "Autorizada");

                    StatusDoEnvio = StatusEnvioNota.Autorizada;
                    Protocolo = protocoloNota.nProt;
                    DigVal = protocoloNota.digVal;
                    Descricao = xMotivo;
                    MensagemFinal = xMsg;
                    Chave = nfceEnviada.infNFe.Chave;
                    DataAutorizacao = protocoloNota.dhRecbtoFuso;
                    // Only the authorized and denied branches build the nfeProc document, which
                    // needs a protNFe element in the returned XML.
                    XmlProcNFe = ObterXmlProtocolo(xmlDeLote, informacoesDaConsulta);
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                }
                else if (CodigosRespostaSefaz.Nota.Denegada(cStat))
                {
                    logger.DebugFormat("Resposta de denegação");

                    NotificarStatsd(nfceEnviada, "Denegada");

                    // Denial stores the same protocol data as authorization but leaves
                    // MensagemFinal unset and counts a Denegada metric.
                    StatusDoEnvio = StatusEnvioNota.Denegada;
                    Protocolo = protocoloNota.nProt;
                    DigVal = protocoloNota.digVal;
                    Descricao = xMotivo;
                    Chave = nfceEnviada.infNFe.Chave;
                    DataAutorizacao = protocoloNota.dhRecbtoFuso;
                    XmlProcNFe = ObterXmlProtocolo(xmlDeLote, informacoesDaConsulta);
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                }
                else if (CodigosRespostaSefaz.Nota.RejeitadaDuplicidadeDiferencaChaveAcesso(cStat))
                {
                    logger.DebugFormat("Resposta de rejeição por duplicidade com diferença na chave de acesso");

                    // Each rejection branch sends its own tag, so occurrences can be grouped by
                    // cause in Raygun.
                    NotificarRaygun(informacoesDaConsulta, "rejeitada_duplicidade_diferente_chave_acesso");

                    NotificarStatsd(nfceEnviada, "Rejeitada");

                    StatusDoEnvio = StatusEnvioNota.RejeitadaDuplicDiferencaChaveAcesso;
                    // Every specific branch keeps the number at Autorizacao; only the final
                    // generic rejection sends it to Invalidacao.
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                    Descricao = xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.RejeitadaDuplicidadeMesmaChaveAcesso(cStat))
                {
                    logger.DebugFormat("Resposta de rejeição por duplicidade com a mesma chave de acesso");

                    NotificarRaygun(informacoesDaConsulta, "rejeitada_duplicidade_mesma_chave_acesso");

                    NotificarStatsd(nfceEnviada, "Rejeitada");

                    StatusDoEnvio = StatusEnvioNota.RejeitadaDuplicMesmaChaveAcesso;
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                    Descricao = xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.ErroNaoCatalogado(cStat))
                {
                    logger.DebugFormat("Resposta de erro não catalogado");

                    NotificarRaygun(informacoesDaConsulta, "rejeitada_erro_nao_catalogado");
                    NotificarStatsd(nfceEnviada, "Rejeitada");

                    // Uncatalogued errors share the generic Rejeitada status but, unlike the final
                    // else, keep DestinoNumeracao at Autorizacao.
                    StatusDoEnvio = StatusEnvioNota.Rejeitada;
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                    Descricao = xMotivo;

                }
                else if (CodigosRespostaSefaz.Nota.FalhaReconhecimentoDoCertificado(cStat))
                {
                    logger.DebugFormat("Resposta de falha no reconhecimento do certificado");

                    NotificarRaygun(informacoesDaConsulta, "rejeitada_falha_reconhecimento_certificado_digital");
                    NotificarStatsd(nfceEnviada, "Rejeitada");
                    
                    // This status leaves FoiRejeitado false and makes SefazEstaComProblemas true.
                    StatusDoEnvio = StatusEnvioNota.RejeitadaReconhecimentoCertificado;
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                    Descricao = xMotivo;
                }
                else if (CodigosRespostaSefaz.Nota.SefazParalizada(cStat))
                {
                    logger.DebugFormat("Resposta de sefaz paralizada");

                    NotificarRaygun(informacoesDaConsulta, "rejeitada_sefaz_paralizada");
                    NotificarStatsd(nfceEnviada, "SefazParalizada");
                    
                    // Counted under its own SefazParalizada metric. It is the only reply status
                    // that sets OcorreuErro.
                    StatusDoEnvio = StatusEnvioNota.RejeitadaSefazParalizada;
                    DestinoNumeracao = DestinoNumeracao.Autorizacao;
                    Descricao = xMotivo;
                }
                else
                {
                    logger.DebugFormat("Resposta rejeição");

                    // The tag carries the raw code, so code C gives rejeitada_rejeicao_generica_C
                    // and each unrecognized code is grouped separately.
                    NotificarRaygun(informacoesDaConsulta, "rejeitada_rejeicao_generica_" + cStat);
                    NotificarStatsd(nfceEnviada, "Rejeitada");

                    StatusDoEnvio = StatusEnvioNota.Rejeitada;
                    // The only branch of this constructor that sends the note number to
                    // Invalidacao.
                    DestinoNumeracao = DestinoNumeracao.Invalidacao;
                    Descricao = xMotivo;
                }

            }
            catch (Exception ex)
            {
                // Reported with the real exception rather than a synthetic one, then rethrown
                // wrapped. The transmitter's catch blocks turn it into an error result.
                NotificarRaygun(informacoesDaConsulta, "ERRO_nao_tratado_serfaz", ex);
                logger.ErrorFormat("Erro processando retorno da Sefaz. {0}. {1}", informacoesDaConsulta, ex);
                throw ErroDeTransmissao.ErroAoProcessarResposta(informacoesDaConsulta, ex);
            }
		}

        /// <summary>
        /// Builds an nfeProc document that holds the sent NFe element followed by the protNFe
        /// returned by Sefaz, with versao copied from the note's infNFe. ImportNode is required
        /// because both elements belong to other XmlDocument instances and cannot be appended
        /// directly. Only the first match of each is used. If either is missing, the import fails
        /// inside the constructor's try and becomes a processing error.
        /// </summary>
        private static XmlDocument ObterXmlProtocolo(XmlDeLote loteEnvio, InfConsultaWs<TEnviNFe, ITRetEnviNFe> informacoesDaConsulta)
        {
            XmlDocument xmlProcNfe = new XmlDocument();
            xmlProcNfe.LoadXml(string.Format("<nfeProc versao='{0}' xmlns=\"http://www.portalfiscal.inf.br/nfe\"></nfeProc>", loteEnvio.Nota.infNFe.versao));
            XmlNodeList nodeList = xmlProcNfe.GetElementsByTagName("nfeProc", "http://www.portalfiscal.inf.br/nfe");

            // The NFe element is looked up by name and namespace, while protNFe below is looked up
            // by tag name alone.
            XmlNodeList lsNodeXml = loteEnvio.XmlDaNota.GetElementsByTagName("NFe", "http://www.portalfiscal.inf.br/nfe");
            nodeList.Item(0).AppendChild(xmlProcNfe.ImportNode(lsNodeXml.Item(0), true));

            lsNodeXml = informacoesDaConsulta.XmlRetornado.GetElementsByTagName("protNFe");
            nodeList.Item(0).AppendChild(xmlProcNfe.ImportNode(lsNodeXml.Item(0), true));
            
            return xmlProcNfe;
        }

        /// <summary>
        /// Keeps the number at Autorizacao and reports the Sefaz-halted status, so callers see
        /// OcorreuErro and SefazEstaComProblemas.
        /// </summary>
        internal RetornoEnvioNFCe(ErroAposComunicacaoSefazException erro)
        {
            StatusDoEnvio = StatusEnvioNota.RejeitadaSefazParalizada;
            DestinoNumeracao = DestinoNumeracao.Autorizacao;
            Descricao = erro.Message;
        }

        /// <summary>
        /// Same status as the previous constructor, but it sends the number to Invalidacao. Which
        /// constructor runs depends on the static type of the exception the caller passes.
        /// </summary>
        internal RetornoEnvioNFCe(NotaDoConsumidorException erro)
        {
            StatusDoEnvio = StatusEnvioNota.RejeitadaSefazParalizada;
            DestinoNumeracao = DestinoNumeracao.Invalidacao;
            Descricao = erro.Message;
        }

        /// <summary>
        /// One counter per environment; for example, acao Autorizada gives the key
        /// Emissao.Nota.Autorizada.
        /// </summary>
        private static void NotificarStatsd(TNFev2 nfceEnviada, string acao)
        {
            VarejoGratuitoMetricas.Contar(nfceEnviada.TipoAmbiente.ToString(), $"Emissao.Nota.{acao}");
        }

        /// <summary>
        /// Without an exception, a synthetic one named after the occurrence is sent, such as "NFC-e
        /// não autorizada - rejeitada_sefaz_paralizada". The sent and returned XML are attached
        /// only when present. SendInBackground lets the constructor continue without waiting for
        /// delivery.
        /// </summary>
        private void NotificarRaygun(InfConsultaWs<TEnviNFe, ITRetEnviNFe> informacoesDaConsulta, string ocorrencia, Exception exception = null)
        {
            if (exception == null) exception = new Exception("NFC-e não autorizada - " + ocorrencia);

            Dictionary<string, object> userCustomData = new Dictionary<string, object>();
            List<string> tags = new List<string>() {ocorrencia};

            if (informacoesDaConsulta.XmlEnviado != null) userCustomData.Add("xmlEnvio", informacoesDaConsulta.XmlEnviado.OuterXml);
            if (informacoesDaConsulta.XmlRetornado != null) userCustomData.Add("xmlRetorno", informacoesDaConsulta.XmlRetornado.OuterXml);

            RaygunClient raygun = new RaygunClient();
            raygun.SendInBackground(exception, tags, userCustomData);

        }

        public override string ToString()
        {
            // After the main constructor, Descricao already includes the "Código SEFAZ" prefix
            // whenever a code was present.
            return string.Format("Status do Envio: {0} Motivo: {1}", StatusDoEnvio, Descricao);
        }
        #endregion
    }

}
