namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeCobrFatv2
    {
        private string nFatField;

        private decimal? vOrigField;

        private decimal? vDescField;

        private decimal? vLiqField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string nFat
        {
            get
            {
                return this.nFatField;
            }
            set
            {
                this.nFatField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nFatSpecified
        {
            get
            {
                return this.nFatField != null;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vOrig
        {
            get
            {
                return this.vOrigField;
            }
            set
            {
                this.vOrigField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vOrigStringSpecified
        {
            get
            {
                return this.vOrigField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vOrig", Order = 2)]
        public string vOrigString
        {
            get
            {
                return this.vOrigField != null && this.vOrigField != 0 ? this.vOrigField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vOrigField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vDesc
        {
            get
            {
                return this.vDescField;
            }
            set
            {
                this.vDescField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vDescStringSpecified
        {
            get
            {
                return this.vDescField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vDesc", Order = 3)]
        public string vDescString
        {
            get
            {
                return this.vDescField != null && this.vDescField.Value != 0 ? this.vDescField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vDescField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? vLiq
        {
            get
            {
                return this.vLiqField;
            }
            set
            {
                this.vLiqField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vLiqStringSpecified
        {
            get
            {
                return this.vLiqField.HasValue;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vLiq", Order = 4)]
        public string vLiqString
        {
            get
            {
                return this.vLiqField != null ? this.vLiqField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null;
            }
            set
            {
                this.vLiqField = value == null ? (decimal?)null : Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
