/*
 * Holds an identifier as a nullable CNPJ or CPF number and writes it to XML as zero-padded text
 * through a string companion property. Each companion has a Specified flag that XmlSerializer
 * reads, so an element is written only when its number is set.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeAutXMLv2 {

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CNPJ {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order=1)]
        public string CNPJString {
            get {
                // Padding to 14 digits restores leading zeros lost in the long, e.g. 191 becomes
                // 00000000000191.
                return this.CNPJ.HasValue ? this.CNPJ.ToString().PadLeft(14, '0') : null;
            }
            set {
                // Throws on null or non-numeric text; leading zeros are dropped here and rebuilt
                // by the getter.
                this.CNPJ = long.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNPJStringSpecified {
            get {
                return CNPJ != null;
            }
            // Empty because the flag is computed from CNPJ; any value assigned is discarded.
            set {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CPF {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CPF", Order=2)]
        public string CPFString {
            get {
                // Padding to 11 digits, e.g. 12345 becomes 00000012345.
                return this.CPF.HasValue ? this.CPF.ToString().PadLeft(11, '0') : null;
            }
            set {
                this.CPF = long.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPFStringSpecified {
            get {
                return CPF != null;
            }
            set {
            }
        }
    }
}
