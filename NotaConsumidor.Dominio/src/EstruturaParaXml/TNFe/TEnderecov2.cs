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
    public class TEnderecov2 {
        private string xLgrField;

        private string nroField;

        private string xCplField;

        private string xBairroField;

        private int? cMunField;

        private string xMunField;

        private string ufField;

        private int? cEPField;

        private int? cPaisField;

        private string xPaisField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order = 2)]
        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order = 3)]
        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=5)]
        public int? cMun {
            get {
                return this.cMunField;
            }
            set {
                this.cMunField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=6)]
        public string xMun {
            get {
                return this.xMunField;
            }
            set {
                this.xMunField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=7)]
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(DataType="int")]
        [XmlIgnoreAttribute()]
        public int? CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("CEP", Order = 8)]
        public string CEPString {
            get {
                return this.cEPField.HasValue ? this.cEPField.ToString().PadLeft(8, '0') : null;
            }
            set {
                this.cEPField = int.Parse(value);
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool CEPStringSpecified {
            get {
                return this.cEPField != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=9)]
        public int? cPais {
            get {
                return this.cPaisField;
            }
            set {
                this.cPaisField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool cPaisSpecified {
            get {
                return this.cPaisField != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=10)]
        public string xPais {
            get {
                return this.xPaisField;
            }
            set {
                this.xPaisField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType="long", Order=11)]
        public long? fone {get;set;}

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool foneSpecified {
            get {
                return ((this.fone.HasValue) && (this.fone.Value > 0));
            }
            set {
            }
        }
    }
}
