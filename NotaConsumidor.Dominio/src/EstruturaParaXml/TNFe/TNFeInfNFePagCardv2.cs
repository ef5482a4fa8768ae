/*
 * Holds the card data of one payment. Each nullable value is paired with a string property that
 * XmlSerializer writes, and with an XxxSpecified flag that leaves the element out when the value
 * is unset. AlgumCampoSeraSerializado ORs those flags so the owning payment can drop the whole
 * card element when nothing would be written.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Belririx.Core._4._0.Extensions;

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFePagCardv2
    {
        [DataObjectField(false, false, true, 1)]
        [XmlElement("tpIntegra", Order = 1)]
        public int? tpIntegra { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool tpIntegraSpecified
        {
            get
            {
                // tpIntegra is written only when it has a value. The empty setter means
                // deserialization never changes this flag.
                return tpIntegra.HasValue;
            }
            set
            {
            }
        }

        [XmlElement("CNPJ", Order = 2)]
        public string CNPJString
        {
            get { return CNPJ.HasValue ? CNPJ.Value.FormataCnpjParaXml() : null; }
            // Only null clears CNPJ. Empty or non-numeric text makes long.Parse throw.
            set { CNPJ = value != null ? long.Parse(value) : (long?)null; }
        }

        /// <remarks/>
        [XmlIgnore]
        public long? CNPJ { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool CNPJStringSpecified
        {
            get
            {
                return CNPJ.HasValue;
            }
            set
            {

            }
        }

        [XmlElement("tBand", Order = 3)]
        public string tBandString
        {
            // Pads the code to two digits, so 3 becomes "03".
            get { return tBand.HasValue ? tBand.ToString().PadLeft(2, '0') : null; }
            set { tBand = value != null ? int.Parse(value) : (int?)null; }
        }

        /// <remarks/>
        [XmlIgnore]
        public int? tBand { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool tBandStringSpecified
        {
            get
            {
                return tBand.HasValue;
            }
            set
            {

            }
        }

        [XmlElement(Order = 4)]
        public string cAut { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool cAutSpecified
        {
            get
            {
                // Uses the HasValue string extension rather than a null check, so cAut is emitted
                // only when that extension accepts the text.
                return cAut.HasValue();
            }
            set
            {
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool AlgumCampoSeraSerializado
        {
            get
            {
                // TNFeInfNFePagv2.cardSpecified reads this to skip a card with no field set.
                return this.cAutSpecified ||
                       this.tBandStringSpecified ||
                       this.CNPJStringSpecified ||
                       this.tpIntegraSpecified;
            }
        }


    }
}
