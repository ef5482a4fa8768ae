#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;
    using Belririx.Core._4._0.Extensions;
    using Belririx.Core.Constante;
    using Varejo.Core.Extensions;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombv2 {

        /// <summary>
        /// Código de produto da ANP
        /// </summary>
        [XmlIgnore]
        public int cProdANP { get; set; }

        [XmlElement(ElementName = "cProdANP", Order = 1)]
        public string cProdANPString 
        {
            get
            {
                return this.cProdANP.ToString().PadLeft(9,'0');
            }
            set
            {
                this.cProdANP = int.Parse(value);
            }
        }

        [XmlElement(ElementName = "descANP", Order = 2)]
        public string descANP { get; set; }
        [XmlIgnore]
        public bool descANPSpecified
        {
            get { return !string.IsNullOrWhiteSpace(this.descANP); }
            set { }
        }

        [XmlIgnore]
        public decimal? pGLP { get; set; }

        /// <summary>
        /// Percentual do GLP derivado do petróleo no produto GLP
        /// </summary>
        [XmlElement("pGLP", Order = 3)]
        public string pGLPString
        {
            get { return this.pGLP.Value.FormatarParaXml(4); }
            set { this.pGLP = !string.IsNullOrEmpty(value) ? value.ComoDecimal(2) : (decimal?)null; }
        }

        [XmlIgnore]
        public bool pGLPStringSpecified
        {
            get { return this.pGLP.HasValue; }
            set { }
        }

        [XmlIgnore]
        public decimal? pGNn { get; set; }

        /// <summary>
        /// Percentual de Gás Natural Nacional – GLGNn para o produto GLP (sem inflamáveis)
        /// </summary>
        [XmlElement("pGNn",Order=4)]
        public string pGNnString
        {
            get 
            { 
                if(!this.pGNn.HasValue)
                    return string.Empty;

                return this.pGNn.FormatarParaXml(4);
            }
            set { this.pGNn = !string.IsNullOrEmpty(value) ? value.ComoDecimal(2) : (decimal?)null; }
        }

        [XmlIgnore]
        public bool pGNnStringSpecified
        {
            get { return this.pGNn.HasValue; }
            set { }
        }

        [XmlIgnore]
        public decimal? pGNi { get; set; }

        /// <summary>
        /// Percentual de Gás Natural Importado – GLGNi para o produto GLP (sem inflamáveis)
        /// </summary>
        [XmlElement("pGNi",Order=5)]
        public string pGNiString
        {
            get 
            {
                if (!this.pGNi.HasValue)
                    return string.Empty;

                return this.pGNi.FormatarParaXml(4);
            }
            set { this.pGNi = !string.IsNullOrEmpty(value) ? value.ComoDecimal(2) : (decimal?)null; }
        }

        [XmlIgnore]
        public bool pGNiStringSpecified
        {
            get { return this.pGNi.HasValue; }
            set { }
        }

        [XmlElement(Order=6)]
        public string CODIF { get; set; }

        [XmlIgnore]
        public decimal? qTemp { get; set; }

        /// <summary>
        /// Quantidade de combustível faturada à temperatura ambiente. 
        /// </summary>
        [XmlElement("qTemp",Order=7)]
        public string qTempString
        {
            get 
            {
                return this.qTemp == null ? null : this.qTemp.Value.ToString("###############0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set 
            { 
                this.qTemp = value == null ? null : (decimal?) decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); 
            }
        }

        [XmlElement(Order=8)]
        public string UFCons { get; set; }

        /// <summary>
        /// Informações do *CIDE* Combustíveis
        /// </summary>
        [XmlElement("CIDE", Order = 9)]
        public TNFeInfNFeDetProdCombCIDEv2 CIDE { get; set; }
        
        [XmlIgnore]
        public bool qTempStringSpecified
        {
            get { return this.qTemp.HasValue; }
            set { }
        }
    }
}
