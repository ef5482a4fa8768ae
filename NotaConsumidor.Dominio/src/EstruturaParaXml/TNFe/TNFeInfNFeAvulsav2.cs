namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using Belririx.Core.Constante;
    using System.Xml.Serialization;
    
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeAvulsav2 {

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long CNPJ {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order=1)]
        public string CNPJString {
            get {
                return this.CNPJ.ToString().PadLeft(14, '0');
            }
            set {
                this.CNPJ = long.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string xOrgao {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string matr {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string xAgente {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="long", Order=5)]
        public long? fone {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string UF {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string nDAR {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime? dEmi {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dEmi", Order=8)]
        public string dEmiString {
            get {
                return this.dEmi.HasValue ? dEmi.Value.ToString("yyyy-MM-dd") : null;
            }
            set {
                this.dEmi = value != null ? (System.DateTime?) System.DateTime.Parse(value) : null;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vDAR {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vDAR", Order=9)]
        public string vDARString {
            get {
                return this.vDAR.HasValue ? this.vDAR.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set {
                this.vDAR = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string repEmi {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime dPag {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dPag", Order=11)]
        public string dPagString {
            get {
                return this.dPag.ToString("yyyy-MM-dd");
            }
            set {
                this.dPag = System.DateTime.Parse(value);
            }
        }
    }
}
