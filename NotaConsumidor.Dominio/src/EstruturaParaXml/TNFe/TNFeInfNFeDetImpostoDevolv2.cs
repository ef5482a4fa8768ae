/*
 * Maps an optional percentage to the pDevol XML element as en-US text and nests an IPI block after
 * it; XmlSerializer writes pDevol only when the percentage has a value.
 */
using Belririx.Core.Constante;
using System;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    public class TNFeInfNFeDetImpostoDevolv2
    {
		[XmlIgnore]
		public decimal? pDevol { get; set; }

		[XmlIgnore]
		public bool pDevolStringSpecified
		{
			get
			{
				return this.pDevol.HasValue;
			}
			set
			{
			}
		}

		[XmlElement("pDevol", Order = 1)]
		public string pDevolString
		{
			get
			{
				// The format keeps two to four decimals: 12.5 gives "12.50", and 12.34567 gives
				// "12.3457".
				return this.pDevol == null ? (string)null : this.pDevol.Value.ToString("##0.00##", (IFormatProvider)Constantes.CultureEnUS.NumberFormat);
			}
			set
			{
				this.pDevol = new decimal?(decimal.Parse(value, (IFormatProvider)Constantes.CultureEnUS.NumberFormat));
			}
		}

		[XmlElement(Order = 2)]
		public TNFeInfNFeDetImpostoDevolIPIv2 IPI { get; set; }
	}
}
