/*
 * Turns one NFC-e into a signed submission lot. The note is serialized to XML, signed with the
 * provider's certificate and given its supplementary block with the QR code, and the signed node
 * is then embedded inside the serialized enviNFe envelope. On success the lot object, both XML
 * documents and the note are wrapped in RetornoGeracaoLote. Any exception is logged and returned
 * as an error result instead of propagating.
 */
using System;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.InformacoesSuplementares;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor;
using PontoDeVenda.Dominio.Certificados;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    /// <summary>
    /// Classe responsável por gerar lote para uma nota.
    /// </summary>
    internal class GeradorLoteNFCe
    {
        /// <summary>
        /// Each lot built here carries exactly one note, and every lot is sent with this same id.
        /// </summary>
        private const string ID_LOTE = "1";
        private readonly ISerializador serializador;
        private readonly IAssinadorXml assinadorXml;
        private readonly IProvedorCertificado provedorCertificado;
        private readonly IGeradorXmlInformacoesSuplementares geradorXmlInformacoesSuplementares;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Inicializa uma nova instância do gerador de lote.
        /// </summary>
        /// <param name="serializador">Serializador de xml</param>
        /// <param name="assinadorXml">Assinador de xml</param>
        /// <param name="provedorCertificado">Provedor do certificado</param>
        /// <param name="geradorXmlInformacoesSuplementares">Gerador de informações complementares</param>
        public GeradorLoteNFCe(
            ISerializador serializador,
            IAssinadorXml assinadorXml,
            IProvedorCertificado provedorCertificado,
            IGeradorXmlInformacoesSuplementares geradorXmlInformacoesSuplementares)
        {
            this.serializador = serializador;
            this.assinadorXml = assinadorXml;
            this.provedorCertificado = provedorCertificado;
            this.geradorXmlInformacoesSuplementares = geradorXmlInformacoesSuplementares;
        }

        /// <summary>
        /// Obtém o lote gerado com base em uma nota.
        /// </summary>
        /// <param name="nfce">Nota fiscal de consumidor eletrônico que será transformada em Lote.</param>
        /// <returns>Retorna lote gerado para uma nota.</returns>
        public RetornoGeracaoLote ObterLoteParaNFCe(TNFev2 nfce)
        {
            // A failure in serialization, signing, supplementary info or assembly falls into the
            // catch below, so this method does not throw to its caller.
            try
            {
                logger.DebugFormat("Gerando lote para a nfce {0}", nfce);
                
                var xmlDaNFe = serializador.SerializarXml(nfce, "http://www.portalfiscal.inf.br/nfe");

                var certificado = provedorCertificado.Obter();
                // Signs the infNFe element referenced by the note's Id. The DigestValue of this
                // signature is read later for the QR code and by XmlDeLote.DigValNota.
                var xmlDaNFeAssinado = assinadorXml.AssinarXml(
                certificado.CertificadoExposto,
                xmlDaNFe,
                nfce.infNFe.Id,
                "infNFe",
                "http://www.portalfiscal.inf.br/nfe");
                
                // This must run after signing because it reads the DigestValue from the signed
                // document. It also inserts infNFeSupl into that document and updates the note
                // object.
                geradorXmlInformacoesSuplementares.AdicionarInformacoesComplementares(xmlDaNFeAssinado, nfce);
            
                // The envelope is serialized while its note list is still empty, so the resulting
                // XML has no NFe element yet.
                var lote = new TEnviNFe(
                    ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.EnviNFe,
                    ID_LOTE);
                var xmlLote = this.serializador.SerializarXml(lote, "http://www.portalfiscal.inf.br/nfe");

                // The deep import is needed because the node belongs to another XmlDocument.
                // Appending the signed node, rather than serializing the note object again, keeps
                // the signature and the supplementary block in the lot XML.
                var nfeImportada = xmlLote.ImportNode(xmlDaNFeAssinado.DocumentElement, true);
                xmlLote.DocumentElement.AppendChild(nfeImportada);
                
                // The note is added to the object only after serialization, so the object matches
                // the XML without the note appearing twice.
                lote.AdicionarNota(nfce);
            
                logger.DebugFormat("Lote gerado com sucesso.");

                var xmlDeLote = new XmlDeLote(lote, xmlLote, nfce, xmlDaNFeAssinado);
                return RetornoGeracaoLote.GeradoComSucesso(xmlDeLote);
            }
            catch (Exception ex)
            {
                // The full exception goes to the log, but the returned error carries only a fixed
                // message.
                logger.ErrorFormat("Erro ao gerar lote para a nota. {0}", ex);
                return RetornoGeracaoLote.ErroNaGeracaoXml("Erro na geração do xml de lote");
            }
        }
    }
}
