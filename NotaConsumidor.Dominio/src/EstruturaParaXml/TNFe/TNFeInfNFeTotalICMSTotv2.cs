namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    using Belririx.Core._4._0.Extensions;

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class TNFeInfNFeTotalICMSTotv2 {

        private decimal vBCField;

        private decimal vICMSField;

        private decimal vBCSTField;

        private decimal vSTField;

        private decimal vProdField;

        private decimal vFreteField;

        private decimal vSegField;

        private decimal vDescField;

        private decimal vIIField;

        private decimal vIPIField;

        private decimal vPISField;

        private decimal vCOFINSField;

        private decimal vOutroField;

        private decimal vNFField;

        private decimal? vFCPField;

        private decimal? vFCPSTField;

        private decimal? vFCPSTRetField;

        private decimal? vIPIDevolField;

        /// <remarks/>
        [XmlIgnore]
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

        /// <remarks/>
        [XmlElement("vBC", Order = 1)]
        public string vBCString
        {
            get { return this.vBCField != 0 ? this.vBCField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vBCField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vICMS
        {
            get
            {
                return this.vICMSField;
            }
            set
            {
                this.vICMSField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vICMS", Order = 2)]
        public string vICMSString
        {
            get { return this.vICMSField.FormatarParaXml(2); }
            set { this.vICMSField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vICMSDeson { get; set; }

        /// <remarks/>
        [XmlElement("vICMSDeson", Order = 3)]
        public string vICMSDesonString
        {
            get { return this.vICMSDeson != 0 ? this.vICMSDeson.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vICMSDeson = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vFCP
        {
            get
            {
                return this.vFCPField;
            }
            set
            {
                this.vFCPField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vFCP", Order = 4)]
        public string vFCPString
        {
            get { return this.vFCPField.HasValue && this.vFCPField != 0
                        ? this.vFCPField.Value.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat)
                        : "0"; }
            set { this.vFCPField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool vFCPStringSpecified
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vBCST
        {
            get
            {
                return this.vBCSTField;
            }
            set
            {
                this.vBCSTField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vBCST", Order = 5)]
        public string vBCSTString
        {
            get { return this.vBCSTField != 0 ? this.vBCSTField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vBCSTField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vST
        {
            get
            {
                return this.vSTField;
            }
            set
            {
                this.vSTField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vST", Order = 6)]
        public string vSTString
        {
            get { return this.vSTField.FormatarParaXml(2); }
            set { this.vSTField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vFCPST
        {
            get
            {
                return this.vFCPSTField;
            }
            set
            {
                this.vFCPSTField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vFCPST", Order = 7)]
        public string vFCPSTString
        {
            get { return this.vFCPSTField.HasValue && this.vFCPSTField != 0
                                    ? this.vFCPSTField.Value.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat)
                                    : "0"; }
            set { this.vFCPSTField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool vFCPSTStringSpecified
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        [XmlIgnore]
        public decimal? vFCPSTRet
        {
            get
            {
                return this.vFCPSTRetField;
            }
            set
            {
                this.vFCPSTRetField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vFCPSTRet", Order = 8)]
        public string vFCPSTRetString
        {
            get { return this.vFCPSTRetField.HasValue && this.vFCPSTRetField != 0
                                       ? this.vFCPSTRetField.Value.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat)
                                       : "0"; }
            set { this.vFCPSTRetField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool vFCPSTRetStringSpecified
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vProd
        {
            get
            {
                return this.vProdField;
            }
            set
            {
                this.vProdField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vProd", Order = 9)]
        public string vProdString
        {
            get { return this.vProdField != 0 ? this.vProdField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vProdField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vFrete
        {
            get
            {
                return this.vFreteField;
            }
            set
            {
                this.vFreteField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vFrete", Order = 10)]
        public string vFreteString
        {
            get { return this.vFreteField != 0 ? this.vFreteField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vFreteField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vSeg
        {
            get
            {
                return this.vSegField;
            }
            set
            {
                this.vSegField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vSeg", Order = 11)]
        public string vSegString
        {
            get { return this.vSegField != 0 ? this.vSegField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vSegField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vDesc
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

        /// <remarks/>
        [XmlElement("vDesc", Order = 12)]
        public string vDescString
        {
            get { return this.vDescField != 0 ? this.vDescField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vDescField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vII
        {
            get
            {
                return this.vIIField;
            }
            set
            {
                this.vIIField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vII", Order = 13)]
        public string vIIString
        {
            get { return this.vIIField != 0 ? this.vIIField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vIIField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vIPI
        {
            get
            {
                return this.vIPIField;
            }
            set
            {
                this.vIPIField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vIPI", Order = 14)]
        public string vIPIString
        {
            get { return this.vIPIField != 0 ? this.vIPIField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vIPIField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vIPIDevol
        {
            get
            {
                return this.vIPIDevolField;
            }
            set
            {
                this.vIPIDevolField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vIPIDevol", Order = 15)]
        public string vIPIDevolString
        {
            get { return this.vIPIDevolField.HasValue && this.vIPIDevolField != 0
                       ? this.vIPIDevolField.Value.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat)
                       : "0"; }
            set { this.vIPIDevolField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool vIPIDevolStringSpecified
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vPIS
        {
            get
            {
                return this.vPISField;
            }
            set
            {
                this.vPISField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vPIS", Order = 16)]
        public string vPISString
        {
            get { return this.vPISField != 0 ? this.vPISField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vPISField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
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

        /// <remarks/>
        [XmlElement("vCOFINS", Order = 17)]
        public string vCOFINSString
        {
            get { return this.vCOFINSField != 0 ? this.vCOFINSField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vCOFINSField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vOutro
        {
            get
            {
                return this.vOutroField;
            }
            set
            {
                this.vOutroField = value;
            }
        }

        /// <remarks/>
        [XmlElement("vOutro", Order = 18)]
        public string vOutroString
        {
            get { return this.vOutroField != 0 ? this.vOutroField.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vOutroField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal vNF
        {
            get
            {
                return this.vNFField;
            }
            set { this.vNFField = value; }
        }

        /// <remarks/>
        [XmlElement("vNF", Order = 19)]
        public string vNFString
        {
            get { return this.vNFField.FormatarParaXml(2); }
            set { this.vNFField = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal? vTotTrib { set; get; }

        /// <remarks/>
        [XmlIgnore]
        public bool vTotTribStringSpecified
        {
            get
            {
                return this.vTotTrib.HasValue;
            }
            set
            {

            }
        }

        /// <remarks/>
        [XmlElement("vTotTrib", Order = 20)]
        public string vTotTribString
        {
            get { return this.vTotTrib.HasValue && this.vTotTrib != 0 ? this.vTotTrib.Value.ToString("############0.00", Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat) : "0"; }
            set { this.vTotTrib = decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [XmlIgnore]
        public decimal AliquotaTributos
        {
            get { return vProd > 0 ? ((vTotTrib / vProd) * 100).EmDinheiro(2) ?? 0 : 0; }
        }

        [XmlIgnore]
        public decimal ValorAcrescimos
        {
            get { return this.vNF - this.vProd + this.ValorDescontos; }
        }

        [XmlIgnore]
        public decimal ValorDescontos
        {
            get { return this.vDesc + this.vICMSDeson; }
        }

    }
}
