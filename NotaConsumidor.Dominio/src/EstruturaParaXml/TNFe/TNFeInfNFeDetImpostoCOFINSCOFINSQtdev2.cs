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
    public class TNFeInfNFeDetImpostoCOFINSCOFINSQtdev2
    {
        private int cSTField;

        private decimal qBCProdField;

        private decimal vAliqProdField;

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
        public decimal qBCProd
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

        [System.Xml.Serialization.XmlElementAttribute("qBCProd", Order = 2)]
        public string qBCProdString
        {
            get
            {
                return this.qBCProdField == 0 ? "0" : this.qBCProdField.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.qBCProdField = Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vAliqProd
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

        [System.Xml.Serialization.XmlElementAttribute("vAliqProd", Order = 3)]
        public string vAliqProdString
        {
            get
            {
                return this.vAliqProdField == 0 ? "0" : this.vAliqProdField.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.vAliqProdField = Decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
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
