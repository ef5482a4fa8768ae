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
    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliqv2
    {
        private int cSTField;

        private decimal vBCField;

        private decimal pCOFINSField;

        private decimal vCOFINSField;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int CST
        {
            get
            {
                return this.cSTField;
            }
            set
            {
                this.cSTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CST", Order = 1)]
        public string CSTString
        {
            get
            {
                return this.cSTField.ToString().PadLeft(2, '0');
            }
            set
            {
                this.cSTField = Int32.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vBC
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

        [System.Xml.Serialization.XmlElementAttribute("vBC", Order = 2)]
        public string vBCString
        {
            get
            {
                return this.vBCField == 0 ? "0" : this.vBCField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.vBCField = Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal pCOFINS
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

        [System.Xml.Serialization.XmlElementAttribute("pCOFINS", Order = 3)]
        public string pCOFINSString
        {
            get
            {
                return this.pCOFINSField == 0 ? "0" : this.pCOFINSField.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.pCOFINSField = Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vCOFINS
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

        [System.Xml.Serialization.XmlElementAttribute("vCOFINS", Order = 4)]
        public string vCOFINSString
        {
            get
            {
                return this.vCOFINSField == 0 ? "0" : this.vCOFINSField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.vCOFINSField = Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
