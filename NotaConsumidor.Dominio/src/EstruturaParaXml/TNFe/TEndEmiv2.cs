namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using Varejo.Core.Extensions;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TEndEmiv2 {
        /// <remarks/>
        private string xLgrField;

        /// <remarks/>
        private string nroField;

        /// <remarks/>
        private string xCplField;

        /// <remarks/>
        private string xBairroField;

        /// <remarks/>
        private string xMunField;

        /// <remarks/>
        private string foneField;

        /// <remarks/>
        private string xPaisField;
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xLgr", Order=1)]
        public string xLgrXml {
            get {
                return this.xLgrField.RemoverInvalidos();
            }
            set {
                this.xLgrField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("nro", Order=2)]
        public string nroXml {
            get {
                return this.nroField.RemoverInvalidos();
            }
            set {
                this.nroField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xCpl", Order = 3)]
        public string xCplXml {
            get {
                return this.xCplField.RemoverInvalidos();
            }
            set {
                this.xCplField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xCplXmlSpecified
        {
            get { return !string.IsNullOrWhiteSpace(this.xCpl); }
            set {}
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xBairro", Order=4)]
        public string xBairroXml {
            get {
                return this.xBairroField.RemoverInvalidos();
            }
            set {
                this.xBairroField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Order=5)]
        public int cMun {get;set;}

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string xMun {
            get {
                return this.xMunField;
            }
            set {
                this.xMunField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xMun", Order=6)]
        public string xMunXml {
            get {
                return this.xMunField.RemoverInvalidos();
            }
            set {
                this.xMunField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Order=7)]
        public string UF {get;set;}

        /// <remarks/>
        [XmlElementAttribute(DataType="int")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? CEP {get;set;}
        
        /// <remarks/>
        [XmlElementAttribute("CEP", Order=8)]
        public string CEPString {
            get {
                return this.CEP.HasValue ? this.CEP.ToString().PadLeft(8, '0') : null;
            }
            set {
                this.CEP = int.Parse(value);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CEPStringSpecified {
            get {
                return this.CEP != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=9)]
        public int? cPais {get;set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cPaisSpecified {
            get {
                return cPais.HasValue;
            }
            set {  }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string xPais {
            get {
                return this.xPaisField;
            }
            set {
                this.xPaisField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xPais", Order=10)]
        public string xPaisXml {
            get {
                return this.xPaisField.RemoverInvalidos();
            }
            set {
                this.xPaisField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xPaisSpecified {
            get {
                return xPais != null;
            }
            set {  }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("fone", Order=11)]
        public string foneXml {
            get {
                return this.foneField.RemoverInvalidos();
            }
            set {
                this.foneField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool foneSpecified {
            get {
                return this.fone != null;
            }
            set { }
        }
    }
}
