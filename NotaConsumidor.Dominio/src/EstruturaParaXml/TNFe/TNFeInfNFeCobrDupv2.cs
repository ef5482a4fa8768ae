namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using Belririx.Core.Constante;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeCobrDupv2 {
        
        private int num_seq_duplct;

        private long num_seq_nfe;

        private string nDupField;
        
        private DateTime? dVencField;

        private decimal? vDupField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string nDup {
            get {
                return this.nDupField;
            }
            set {
                this.nDupField = value == null ? null : value.Trim();
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool nDupSpecified {
            get {
                return this.nDupField != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public DateTime? dVenc {
            get {
                return this.dVencField;
            }
            set {
                this.dVencField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("dVenc", Order=2)]
        public string dVencString {
            get {
                return this.dVenc.HasValue ? this.dVenc.Value.ToString("yyyy-MM-dd") : null;
            }
            set {
                this.dVenc = value != null ? (DateTime?)DateTime.Parse(value) : null;
            }
        }

         /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool dVencStringSpecified {
            get {
                return this.dVencField != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public decimal? vDup {
            get {
                return this.vDupField;
            }
            set {
                this.vDupField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool vDupStringSpecified {
            get {
                return this.vDupField != null;
            }
            set {
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("vDup", Order=3)]
        public string vDupString {
            get {
                if (this.vDupField.HasValue)
                    return this.vDupField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
                
                return null;
            }
            set {
                if (value == null) {
                    this.vDupField = null;
                    return;
                }
                
                this.vDupField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
