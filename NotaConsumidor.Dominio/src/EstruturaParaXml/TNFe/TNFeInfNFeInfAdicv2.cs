namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using Varejo.Core.Extensions;

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class TNFeInfNFeInfAdicv2 {
        
        private string cinfCplField;

        [XmlElement("infAdFisco", Order=1)]
        public string cinfAdFisco {
            get;
            set;
        }
        
        /// <remarks/>
        [XmlIgnore]
        public string infAdFisco {
            get {
                return this.cinfAdFisco;
            }
            set {
                this.cinfAdFisco = ((value == null) ? null : value.Trim());
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public bool infAdFiscoSpecified {
            get {
                return this.cinfAdFisco != null;
            }
            set {
            }
        }

        [XmlElement("infCpl", Order=2)]
        public string cinfCpl {
            get {
                return this.cinfCplField.RemoverInvalidos();
            }
            set {
                this.cinfCplField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public string infCpl {
            get {
                return this.cinfCplField;
            }
            set {
                this.cinfCplField = ((value == null) ? null : value.Trim());
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool infCplSpecified {
            get {
                return this.cinfCpl != null;
            }
            set {
            }
        }

        [XmlElement("obsCont", Order=3)]
        public System.Collections.Generic.List<TNFeInfNFeInfAdicObsContv2> obsCont {
            get;
            set;
        }

        [XmlElement("obsFisco", Order=4)]
        public System.Collections.Generic.List<TNFeInfNFeInfAdicObsFiscov2> obsFisco {
            get;
            set;
        }

        [XmlElement("obsDanfe", Order=5)]
        public System.Collections.Generic.List<TNFeInfNFeInfAdicObsDanfev2> obsDanfe {
            get;
            set;
        }

        [XmlElement("procRef", Order=6)]
        public System.Collections.Generic.List<TNFeInfNFeInfAdicProcRefv2> procRef {
            get;
            set;
        }
    }
}
