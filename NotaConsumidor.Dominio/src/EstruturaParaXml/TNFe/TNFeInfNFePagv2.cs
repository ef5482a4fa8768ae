/*
 * Describes one payment entry: its type, amount, optional indicator and optional card group.
 * Nullable values are serialized through string properties with fixed formats, and each element
 * has a Specified flag that drops it when the value is missing. The third constructor builds the
 * card group directly from its three values. TPagDescricao turns the type code into a display
 * label and is kept out of the XML.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFePagv2
    {
        public TNFeInfNFePagv2()
        {
        }

        public TNFeInfNFePagv2(int? tPag, decimal? vPag)
        {
            this.tPag = tPag;
            this.vPag = vPag;
        }

        public TNFeInfNFePagv2(int? tPag, decimal? vPag, long? CNPJCard, int? tBandCard, string cAutCard)
        {
            this.tPag = tPag;
            this.vPag = vPag;
            // The card is created even when all three values are null. In that case cardSpecified
            // hides it, because AlgumCampoSeraSerializado is false.
            this.card = new TNFeInfNFePagCardv2 { CNPJ = CNPJCard, tBand = tBandCard, cAut = cAutCard };
        }

        [XmlElement(DataType = "int", Order = 1)]
        public int? indPag { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool indPagSpecified
        {
            get
            {
                return indPag.HasValue;
            }
            set { }
        }

        [XmlIgnore]
        public int? tPag { get; set; }

        /// <remarks/>
        [XmlElement("tPag", Order = 2)]
        public string tPagString
        {
            // "D2" pads to two digits, so 1 becomes "01" and 99 stays "99".
            get { return this.tPag.HasValue ? this.tPag.Value.ToString("D2") : null; }
            // Null clears the type. Any non-integer text makes int.Parse throw.
            set { this.tPag = value != null ? int.Parse(value) : (int?)null; }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool tPagStringSpecified
        {
            get
            {
                return this.tPag.HasValue;
            }
            set
            {


            }
        }

        [XmlIgnore]
        public decimal? vPag
        {
            get;
            set;
        }

        /// <remarks/>
        [XmlElement("vPag", Order = 3)]
        public string vPagString
        {
            // Uses two fixed decimals with en-US separators, so 12.3m becomes "12.30".
            get { return vPag.HasValue ? vPag.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null; }
            set
            {
                // An empty string clears vPag as well as null does, unlike tPagString, where only
                // null clears the value.
                if (!string.IsNullOrEmpty(value))
                {

                    vPag = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
                }
                else
                {
                    vPag = null;
                }
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool vPagStringSpecified
        {
            get
            {
                return this.vPag.HasValue;
            }
            set
            {

            }
        }
        [XmlElement(Order = 4)]
        public TNFeInfNFePagCardv2 card { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool cardSpecified
        {
            get
            {
                // Skips the card when it is null or when none of its fields would be written, so
                // no empty card element appears.
                return card != null && card.AlgumCampoSeraSerializado;
            }
            set
            {
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public string TPagDescricao
        {
            get
            {
                // Codes not listed here, including null, give an empty label.
                switch (this.tPag)
                {
                    case 1: return "Dinheiro";
                    case 2: return "Cheque";
                    case 3: return "Cartão de Crédito";
                    case 4: return "Cartão de Débito";
                    case 5: return "Crédito Loja";
                    case 10: return "Vale Alimentação";
                    case 11: return "Vale Refeição";
                    case 12: return "Vale Presente";
                    case 13: return "Vale Combustível";
                    case 99: return "Outros";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
