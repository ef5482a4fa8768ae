#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombCIDEv2 {

        [XmlIgnore]
        public decimal? qBCProd { get; set; }

        /// <remarks/>
        [XmlElement("qBCProd",Order=1)]
        public string qBCProdString 
        {
            get
            {
                return this.qBCProd == null ? null : this.qBCProd.Value.ToString("###############0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.qBCProd = null;
                    return;
                }
                this.qBCProd = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        [XmlIgnore]
        public decimal? vAliqProd { get; set; }

        /// <remarks/>
        [XmlElement("vAliqProd",Order=2)]
        public string vAliqProdString 
        {
            get
            {
                return this.vAliqProd == null ? null : this.vAliqProd.Value.ToString("##############0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.vAliqProd = null;
                    return;
                }
                this.vAliqProd = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        [XmlIgnore]
        public decimal? vCIDE { get; set; }

        /// <remarks/>
        [XmlElement("vCIDE",Order=3)]
        public string vCIDEString 
        {
            get
            {
                return this.vCIDE == null ? null : this.vCIDE.Value.ToString("##############0.00", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.vCIDE = null;
                    return;
                }
                this.vCIDE = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }

        [XmlIgnore]
        public bool qBCProdStringSpecified 
        { 
            get { return this.qBCProd.HasValue; } 
            set { } 
        }

        [XmlIgnore]
        public bool vAliqProdStringSpecified
        {
            get { return this.vAliqProd.HasValue; }
            set { }
        }

        [XmlIgnore]
        public bool vCIDEStringSpecified
        {
            get { return this.vCIDE.HasValue; }
            set { }
        }
    }
}
