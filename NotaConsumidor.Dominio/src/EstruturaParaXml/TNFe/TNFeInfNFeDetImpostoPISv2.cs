#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoPISv2 {
        
        private TNFeInfNFeDetImpostoPISPISAliqv2 PISAliqField;
        
        private TNFeInfNFeDetImpostoPISPISQtdev2 PISQtdeField;
        
        private TNFeInfNFeDetImpostoPISPISNTv2 PISNTField;
        
        private TNFeInfNFeDetImpostoPISPISOutrv2 PISOutrField;
        
        /// <remarks/>
        [XmlElement(Order = 1)]
        public TNFeInfNFeDetImpostoPISPISAliqv2 PISAliq {
            get {
                return this.PISAliqField;
            }
            set {
                this.PISAliqField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order = 2)]
        public TNFeInfNFeDetImpostoPISPISQtdev2 PISQtde {
            get {
                return this.PISQtdeField;
            }
            set {
                this.PISQtdeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order = 3)]
        public TNFeInfNFeDetImpostoPISPISNTv2 PISNT {
            get {
                return this.PISNTField;
            }
            set {
                this.PISNTField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order = 4)]
        public TNFeInfNFeDetImpostoPISPISOutrv2 PISOutr {
            get {
                return this.PISOutrField;
            }
            set {
                this.PISOutrField = value;
            }
        }
    }
}
