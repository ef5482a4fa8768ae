/*
 * Result handed back by the note query: settable key, protocol number, authorization time text and
 * protocol XML, plus a text form.
 */
using System;
using System.Text;
using System.Xml;
using PontoDeVenda.Dominio.NotaNaoUtilizada;

namespace NotaConsumidor.ConsultaNota
{
    public class DadosRetornoVenda : IResultadoVenda
    {
        public string Chave { get; set; }

        public string Protocolo { get; set; }

        public string DataHoraAutorizacao { get; set; }

        public XmlDocument Xml { get; set; }

        /// <summary>
        /// Prints key, protocol and XML only; DataHoraAutorizacao is left out, and a null Xml
        /// prints as empty.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Chave: " + this.Chave);
            sb.AppendLine("Protocolo: " + this.Protocolo);
            sb.AppendLine("XML: " + (Xml != null ? Xml.OuterXml : String.Empty));
            return sb.ToString();
        }
    }
}
