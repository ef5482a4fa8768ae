#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoPISSTv2 {
        
        private decimal? vBCField;
        
        private decimal? pPISField;
        
        private decimal? qBCProdField;
        
        private decimal? vAliqProdField;
        
        private decimal? vPISField;        
        
        /// <remarks/>
        [XmlIgnore]
        public decimal? vBC {
            get {
                return this.vBCField;
            }
            set {
                this.vBCField = value;
            }
        }        
        
        /// <summary>
        /// Valor da Base de Cálculo do PIS
        /// </summary>
        /// <remarks/>
        [XmlIgnore]
        public bool vBCStringSpecified
        {
            get { return this.vBCField.HasValue; }
            set { }
        }
        [XmlElement("vBC", Order=1)]
        public string vBCString {
            get {
                if (this.vBCField.HasValue)
                    return this.vBCField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;                    
            }
            set {
                if (value == null)
                    this.vBCField = null;
                else
                    this.vBCField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal? pPIS {
            get {
                return this.pPISField;
            }
            set {
                this.pPISField = value;
            }
        }
        
        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        /// <remarks/>
        [XmlIgnore]
        public bool pPISStringSpecified
        {
            get { return this.pPISField.HasValue; }
            set { }
        }
        [XmlElement("pPIS", Order = 2)]
        public string pPISString {
            get {
                if (this.pPISField.HasValue)
                    return this.pPISField.Value.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;
            }
            set {
                if (value == null)
                    this.pPISField = null;
                else
                    this.pPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal? qBCProd {
            get {
                return this.qBCProdField;
            }
            set {
                this.qBCProdField = value;
            }
        }
        
        /// <summary>
        /// Quantidade Vendida
        /// </summary>
        /// <remarks/>
        [XmlIgnore]
        public bool qBCProdStringSpecified
        {
            get { return this.qBCProdField.HasValue; }
            set { }
        }
        [XmlElement("qBCProd", Order = 3)]
        public string qBCProdString {
            get {
                if (this.qBCProdField.HasValue)
                    return this.qBCProdField.Value.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;                
            }
            set {
                if (value == null)
                    this.qBCProdField = null;
                else
                    this.qBCProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal? vAliqProd {
            get {
                return this.vAliqProdField;
            }
            set {
                this.vAliqProdField = value;
            }
        }
        
        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        /// <remarks/>
        [XmlIgnore]
        public bool vAliqProdStringSpecified
        {
            get { return this.vAliqProdField.HasValue; }
            set { }
        }
        [XmlElement("vAliqProd", Order = 4)]
        public string vAliqProdString {
            get {
                if (this.vAliqProdField.HasValue)
                    return this.vAliqProdField.Value.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;
            }
            set {
                if (value == null)
                    this.vAliqProdField = null;
                else
                    this.vAliqProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal? vPIS {
            get {
                return this.vPISField;
            }
            set {
                this.vPISField = value;
            }
        }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        /// <remarks/>
        [XmlIgnore]
        public bool vPISStringSpecified
        {
            get { return this.vPISField.HasValue; }
            set { }
        }
        [XmlElement("vPIS", Order = 5)]
        public string vPISString
        {
            get
            {
                if (this.vPISField.HasValue)
                    return this.vPISField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;
            }
            set
            {
                if (value == null)
                    this.vPISField = null;
                else
                    this.vPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
