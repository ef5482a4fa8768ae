/*
 * Pairs a day number, written as the dia attribute, with a quantity written as the qtde element.
 * Both are stored as numbers and reach XML only through their string companion properties.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using Belririx.Core.Constante;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeCanaForDiav2 {
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal qtde {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qtde", Order=1)]
        public string qtdeString {
            get {
                // Ten fixed decimals, e.g. 2.5 becomes 2.5000000000; further digits are rounded.
                return this.qtde.ToString("###0.0000000000", Constantes.CultureEnUS.NumberFormat);
            }
            set {
                this.qtde = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int dia {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("dia")]
        public string diaString {
            get {
                // Plain integer text with no padding, e.g. 7 becomes 7.
                return this.dia.ToString();
            }
            set {
                // Throws when the attribute text is not an integer.
                this.dia = int.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
