/*
 * Maps one export-indicator XML element, with qExport held as a nullable decimal and written
 * through qExportString; qExportStringSpecified lets XmlSerializer omit the element when no
 * quantity is set.
 */
#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdDetExportExportIndv2 {
        
        /// <remarks/>
        [XmlElement(Order=1)]
        public long? nRE { get; set; }
        
        /// <remarks/>
        [XmlElement(Order=2)]
        public string chNFe { get; set; }

        [XmlIgnore]
        public decimal? qExport { get; set; }

        /// <remarks/>
        [XmlElement("qExport",Order=3)]
        public string qExportString
        {
            get 
            { 
                // Null gives null; otherwise en-US format with four decimals, so 12.5 becomes
                // "12.5000".
                return this.qExport == null ? null : this.qExport.Value.ToString("############0.0000", Constantes.CultureEnUS.NumberFormat); 
            }
            set 
            { 
                this.qExport = string.IsNullOrEmpty(value) ? null : (decimal?)decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); 
            }
        }

        [XmlIgnore]
        public bool qExportStringSpecified
        {
            // Follows qExport alone; the empty setter discards whatever the serializer assigns.
            get { return this.qExport.HasValue; }
            set { }
        }
    }
}
