/*
 * Cancellation details attached to a query result: the event's reason, protocol number and event
 * XML, all set by the constructor.
 */
using System;
using System.Xml;
using System.Text;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    public class RetornoEnvioConsultaDadosCancelamento
    {
        public String Motivo { get; set; }
        public String Protocolo { get; set; }
        public XmlDocument Xml { get; set; }

        public RetornoEnvioConsultaDadosCancelamento(String motivo, String protocolo, XmlDocument xml)
        {
            Motivo = motivo;
            Protocolo = protocolo;
            Xml = xml;
        }

        /// <summary>
        /// Prints reason and protocol, then the XML's OuterXml, or an empty string when Xml is
        /// null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Motivo: " + this.Motivo);
            sb.AppendLine("Protocolo: " + this.Protocolo);
            sb.AppendLine("XML: " + (this.Xml != null ? this.Xml.OuterXml : String.Empty));
            return sb.ToString();
        }
    }
}
