namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeDetImpostoCOFINSSTv2
    {
        private decimal? vBCField;

        private decimal? pCOFINSField;

        private decimal? qBCProdField;

        private decimal? vAliqProdField;

        private decimal? vCOFINSField;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vBC
        {
            get
            {
                return this.vBCField;
            }
            set
            {
                this.vBCField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vBCStringSpecified
        {
            get
            {
                return this.vBCField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vBC", Order = 1)]
        public string vBCString
        {
            get
            {
                return this.vBCField != null ? this.vBCField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vBCField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? pCOFINS
        {
            get
            {
                return this.pCOFINSField;
            }
            set
            {
                this.pCOFINSField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pCOFINSStringSpecified
        {
            get
            {
                return this.pCOFINSField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pCOFINS", Order = 2)]
        public string pCOFINSString
        {
            get
            {
                return this.pCOFINSField != null ? this.pCOFINSField.Value.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.pCOFINSField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? qBCProd
        {
            get
            {
                return this.qBCProdField;
            }
            set
            {
                this.qBCProdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qBCProdStringSpecified
        {
            get
            {
                return this.qBCProdField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("qBCProd", Order = 3)]
        public string qBCProdString
        {
            get
            {
                return this.qBCProdField != null ? this.qBCProdField.Value.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.qBCProdField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vAliqProd
        {
            get
            {
                return this.vAliqProdField;
            }
            set
            {
                this.vAliqProdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vAliqProdStringSpecified
        {
            get
            {
                return this.vAliqProdField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vAliqProd", Order = 4)]
        public string vAliqProdString
        {
            get
            {
                return this.vAliqProdField != null ? this.vAliqProdField.Value.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vAliqProdField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vCOFINS
        {
            get
            {
                return this.vCOFINSField;
            }
            set
            {
                this.vCOFINSField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vCOFINSStringSpecified
        {
            get
            {
                return this.vCOFINSField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vCOFINS", Order = 5)]
        public string vCOFINSString
        {
            get
            {
                return this.vCOFINSField != null ? this.vCOFINSField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vCOFINSField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
