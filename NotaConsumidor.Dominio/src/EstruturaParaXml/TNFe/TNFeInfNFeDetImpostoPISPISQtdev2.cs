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
    public class TNFeInfNFeDetImpostoPISPISQtdev2 {
        
        private int cSTField;
        
        private decimal qBCProdField;
        
        private decimal vAliqProdField;

        private decimal vPISField;
        
        /// <remarks/>
        [XmlIgnore]
        public int CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
        
        /// <summary>
        /// Código de Situação Tributária do PIS
        /// </summary>
        [XmlElement("CST", Order=1)]
        public string CSTString {
            get {
                return this.cSTField.ToString().PadLeft(2, '0');
            }
            set {
                this.cSTField = int.Parse(value);
            }
        }        
        
        /// <remarks/>
        [XmlIgnore]
        public decimal qBCProd {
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
        [XmlElement("qBCProd", Order = 2)]
        public string qBCProdString {
            get {
                if (this.qBCProdField == 0)
                    return "0";
                return this.qBCProdField.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set {
                this.qBCProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal vAliqProd {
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
        [XmlElement("vAliqProd", Order = 3)]
        public string vAliqProdString {
            get {
                if (this.vAliqProdField == 0)
                    return "0";

                return this.vAliqProdField.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat);
            }
            set {
                this.vAliqProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public decimal vPIS {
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
        [XmlElement("vPIS", Order = 4)]
        public string vPISString
        {
            get
            {
                if (this.vPISField == 0)
                    return "0";
                else
                    return this.vPISField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
            }
            set
            {
                this.vPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }
    }
}
