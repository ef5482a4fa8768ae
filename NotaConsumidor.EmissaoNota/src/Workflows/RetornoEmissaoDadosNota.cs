/*
 * Holds the data of a generated consumer invoice: access key, authorization protocol and time, tax
 * total, QR code and SEFAZ query URLs, and the XML document. It is filled once through the
 * constructor, can only be read from outside, and renders itself as multi-line text for logs.
 */
using System.Text;
using System.Xml;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    internal class RetornoEmissaoDadosNota : IDadosNotaGerada
    {
        /// <summary>
        /// Stores each argument as given, with no checks; the offline workflow passes null for the
        /// protocol.
        /// </summary>
        public RetornoEmissaoDadosNota(string chave, string protocoloAutorizacao, string dataHoraAutorizacao, decimal totalTributos, string urlConsultaNfCe, string urlConsultaSefaz, XmlDocument xmlNota)
        {
            Chave = chave;
            ProtocoloAutorizacao = protocoloAutorizacao;
            DataHoraAutorizacao = dataHoraAutorizacao;
            TotalTributos = totalTributos;
            UrlConsultaNFCe = urlConsultaNfCe;
            UrlConsultaSefaz = urlConsultaSefaz;
            XmlNota = xmlNota;
        }

        public XmlDocument XmlNota{ get; private set; }
        public string Chave{ get; private set; }
        public string UrlConsultaSefaz{ get; private set; }
        public string UrlConsultaNFCe{ get; private set; }
        public string ProtocoloAutorizacao{ get; private set; }
        public string DataHoraAutorizacao{ get; private set; }
        public decimal TotalTributos{ get; private set; }
        public string MensagemFinal{ get; private set; }

        public override string ToString()
        {
            StringBuilder retorno = new StringBuilder();
            retorno.AppendLine("Chave: " + Chave);
            retorno.AppendLine("Protocolo: " + ProtocoloAutorizacao);
            retorno.AppendLine("DataHoraAutorizacao: " + DataHoraAutorizacao);
            // TotalTributos is appended through decimal's default ToString, so its decimal
            // separator follows the current culture.
            retorno.AppendLine("Total dos Tributos: " + TotalTributos);
            retorno.AppendLine("QRCode: " + UrlConsultaNFCe);
            retorno.AppendLine("Consulta Sefaz: " + UrlConsultaSefaz);
            // XmlNota may be null, and an empty string is written then so that OuterXml is not
            // read from a null reference.
            retorno.AppendLine("XML: " + ((XmlNota != null )?XmlNota.OuterXml:string.Empty) );
            return retorno.ToString();
        }
    }
}
