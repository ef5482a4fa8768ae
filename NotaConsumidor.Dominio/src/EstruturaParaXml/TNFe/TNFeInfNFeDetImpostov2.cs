#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostov2 {        

        /// <remarks/>
        [XmlIgnore]
        public decimal? vTotTrib { get; set; }

        [XmlIgnore]
        public bool vTotTribStringSpecified
        {
            get { return this.vTotTrib.HasValue; }
            set { }
        }

        [XmlElement("vTotTrib", Order = 1)]
        public string vTotTribString 
        {
            get
            {
                if (this.vTotTrib == null || this.vTotTrib == 0)
                    return "0";
                else
                return this.vTotTrib.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
            }

            set
            {
                this.vTotTrib = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
            }
        }        

        /// <remarks/>
        [XmlElement(Order = 2)]
        public TNFeInfNFeDetImpostoICMSv2 ICMS { get; set; }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public TNFeInfNFeDetImpostoIPIv2 IPI { get; set; }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public TNFeInfNFeDetImpostoIIv2 II { get; set; }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public TNFeInfNFeDetImpostoISSQNv2 ISSQN { get; set; }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public TNFeInfNFeDetImpostoPISv2 PIS { get; set; }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public TNFeInfNFeDetImpostoPISSTv2 PISST { get; set; }

        /// <remarks/>
        [XmlElement(Order = 8)]
        public TNFeInfNFeDetImpostoCOFINSv2 COFINS { get; set; }

        /// <remarks/>
        [XmlElement(Order = 9)]
        public TNFeInfNFeDetImpostoCOFINSSTv2 COFINSST { get; set; }
    }
}
