namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TLocalEntregav2 {
        
        private string xLgrField;
        
        private string nroField;
        
        private string xCplField;
        
        private string xBairroField;
        
        private string xMunField;
        
        private string ufField;
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public long? CNPJ {get;set;}
        
        /// <remarks/>
        [XmlElementAttribute("CNPJ", Order=1)]
        public string CNPJString {
            get {
                return this.CNPJ.HasValue ? this.CNPJ.ToString().PadLeft(14, '0') : 
                    this.CPF.HasValue ? null : "";
            }
            set {
                this.CNPJ = string.IsNullOrEmpty(value) ? null : (long?) long.Parse(value);
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public long? CPF {get;set;}

        /// <remarks/>
        [XmlElementAttribute("CPF", Order=2)]
        public string CPFString {
            get {
                return this.CPF.HasValue ? this.CPF.ToString().PadLeft(11, '0') : null;
            }
            set {
                this.CPF = long.Parse(value);
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xLgr", Order=3)]
        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("nro", Order=4)]
        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("xCpl", Order=5)]
        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool xCplSpecified {
            get {
                return !string.IsNullOrEmpty(this.xCplField);
            }
            set {
            }
        }

        /// <remarks/>
        [XmlElementAttribute("xBairro", Order=6)]
        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("cMun", Order=7)]
        public int cMun {get;set;}
        
        /// <remarks/>
        [XmlElementAttribute("xMun", Order=8)]
        public string xMun {
            get {
                return this.xMunField;
            }
            set {
                this.xMunField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("UF", Order=9)]
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value == null ? null : value.Trim();
            }
        }
    }
}
