namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeComprav2
    {
        private string xNEmpField;

        private string xPedField;

        private string xContField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string xNEmp
        {
            get
            {
                return this.xNEmpField;
            }
            set
            {
                this.xNEmpField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xNEmpSpecified
        {
            get
            {
                return this.xNEmpField != null;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string xPed
        {
            get
            {
                return this.xPedField;
            }
            set
            {
                this.xPedField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xPedSpecified
        {
            get
            {
                return this.xPedField != null;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string xCont
        {
            get
            {
                return this.xContField;
            }
            set
            {
                this.xContField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xContSpecified
        {
            get
            {
                return this.xContField != null;
            }
            set
            {
            }
        }
    }
}
