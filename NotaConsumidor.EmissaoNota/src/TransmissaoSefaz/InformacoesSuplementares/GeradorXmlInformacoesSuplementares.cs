/*
 * Builds the infNFeSupl block and inserts it into an already signed NFC-e XML. It reads the
 * signature's DigestValue and combines it with the issuer's CSC data and the state's QR code URL
 * to produce the QR code content. That content and the consumer lookup URL are stored on the note,
 * and infNFeSupl is then serialized and placed after the root's first child. Notes for which the
 * PL_008g check fails are left untouched.
 */
using Belririx.Core._4._0.Extensions.Xml;
using Belririx.Core.Dominio.Servicos.Xml;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.Dominio.EstruturaParaXml;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;
using PontoDeVenda.Dominio.EmissaoNFCe;
using System.Xml;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz.InformacoesSuplementares
{
    internal class GeradorXmlInformacoesSuplementares : IGeradorXmlInformacoesSuplementares
    {
        private readonly IProvedorDadosEmissorNota provedorDadosEmissor;
        private readonly ISerializador serializador;
        private readonly IGeradorQRCodeNFCe geradorQRCodeNFCe;

        public GeradorXmlInformacoesSuplementares(IProvedorDadosEmissorNota provedorDadosEmissor, ISerializador serializador, IGeradorQRCodeNFCe geradorQRCode)
        {
            this.provedorDadosEmissor = provedorDadosEmissor;
            this.serializador = serializador;
            geradorQRCodeNFCe = geradorQRCode;
        }

        public void AdicionarInformacoesComplementares(XmlDocument xmlNFeAssinado, TNFev2 nfce)
        {
            // The method returns early here, leaving both the XML and the note unchanged.
            if (!InformacoesPacoteLiberacao.JahFoiLiberadoPL_008g(nfce))
                return;

            // Namespaces are stripped first so that the unqualified XPath matches the signature's
            // DigestValue element.
            var valorDigest = xmlNFeAssinado.ToXDocumentRemoveNamespace().ObterValorString("//DigestValue");
            var dadosEmissorDaNota = provedorDadosEmissor.ObterDadosEmissor();

            var urlQrCode = BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
            string urlQrCodeField = geradorQRCodeNFCe.Gerar(urlQrCode, dadosEmissorDaNota.Csc, dadosEmissorDaNota.IdCsc, nfce, valorDigest);

            var urlConsultaChave = BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);

            // This must come before the insertion below, which serializes nfce.infNFeSupl.
            nfce.AtualizarUrlConsultaNFCe(urlQrCodeField, urlConsultaChave);

            // The new block is placed directly after the root element's first child.
            var elementoBaseParaInsercao = xmlNFeAssinado.DocumentElement.FirstChild;

            this.AdicionarObjetoAoXml(nfce.infNFeSupl, xmlNFeAssinado, elementoBaseParaInsercao);
        }

        private void AdicionarObjetoAoXml<T>(T objeto, XmlDocument xmlDocument, XmlNode apos) where T : class
        {
            // Null input is ignored silently and nothing is inserted.
            if (xmlDocument == null)
                return;

            if (objeto == null)
                return;

            // The document's last child supplies the namespace, and the document itself is used
            // when it has no children.
            var elementoComQueDevePossuir = xmlDocument.LastChild ?? xmlDocument;

            var xmlInfSupl = serializador.SerializarXml(objeto, elementoComQueDevePossuir.NamespaceURI);

            // Only the inner XML of the serialized root is copied, into a fresh element created in
            // this document, which avoids importing a node from another document.
            var elementoFilho = xmlDocument.CreateElement(xmlInfSupl.LastChild.Name, elementoComQueDevePossuir.NamespaceURI);
            elementoComQueDevePossuir.InsertAfter(elementoFilho, apos);
            elementoFilho.InnerXml = xmlInfSupl.LastChild.InnerXml;

        }
    }
}
