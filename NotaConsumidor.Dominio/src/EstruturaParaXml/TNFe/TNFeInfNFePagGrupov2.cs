/*
 * Groups the payment details with the change amount. The detPag items are written as repeated
 * elements. vTroco is formatted from a nullable decimal and emitted only when positive.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Belririx.Core.Constante;
    using Varejo.Core.Extensions;

    [XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [Serializable]
    public class TNFeInfNFePagGrupov2 {
        [XmlElement(Order=1)]
        public List<TNFeInfNFePagv2> detPag { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public decimal? vTroco { get; set; }

        /// <remarks/>
        [XmlElement(ElementName="vTroco", Order=2)]
        public string vTrocoString 
        {
            // Uses two fixed decimals with en-US separators, so 5.5m becomes "5.50". The "0"
            // branch is not written out, because vTrocoStringSpecified is false whenever vTroco
            // has no value.
            get { return vTroco.HasValue ? vTroco.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : "0"; }
            set 
            {
                // A null input leaves the current vTroco unchanged.
                if (value != null)
                {
                    vTroco = value.ComoDecimal(2);
                }
            }

        }

        /// <remarks/>
        [XmlIgnore]
        public bool vTrocoStringSpecified
        {
            get
            {
                // Zero or negative change leaves vTroco out of the XML.
                return this.vTroco.HasValue && this.vTroco > 0;

            }
            set
            {
            }
        }
    }
}
