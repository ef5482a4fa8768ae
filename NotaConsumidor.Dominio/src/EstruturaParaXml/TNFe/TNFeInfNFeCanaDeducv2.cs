/*
 * Carries a deduction description and its amount, keeping the amount as a decimal and converting
 * it to and from XML text with the CultureEnUS number format.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using Belririx.Core.Constante;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeCanaDeducv2 {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string xDed {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vDed {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vDed", Order=2)]
        public string vDedString {
            get {
                // Always two decimals and no group separator, e.g. 1234.5 gives 1234.50 and 0
                // gives 0.00.
                return this.vDed.ToString("###0.00", Constantes.CultureEnUS.NumberFormat);
            }
            set {
                // Throws on null or unparsable text.
                this.vDed = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
