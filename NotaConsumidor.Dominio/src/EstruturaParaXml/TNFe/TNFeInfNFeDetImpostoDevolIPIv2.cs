/*
 * Maps an optional decimal to the vIPIDevol XML element as en-US text with two decimals;
 * XmlSerializer leaves the element out while the decimal is null.
 */
using Belririx.Core.Constante;
using System;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    public class TNFeInfNFeDetImpostoDevolIPIv2
    {
		[XmlIgnore]
		public decimal? vIPIDevol { get; set; }

		[XmlElement("vIPIDevol", Order = 1)]
		public string vIPIDevolString
		{
			get
			{
				// Example: 1234.5 is written as "1234.50".
				return this.vIPIDevol == null ? (string)null : this.vIPIDevol.Value.ToString("############0.00", (IFormatProvider)Constantes.CultureEnUS.NumberFormat);
			}
			set
			{
				// Parse throws on text that is not an en-US number.
				this.vIPIDevol = new decimal?(decimal.Parse(value, (IFormatProvider)Constantes.CultureEnUS.NumberFormat));
			}
		}

		[XmlIgnore]
		public bool vIPIDevolStringSpecified
		{
			get
			{
				return this.vIPIDevol.HasValue;
			}
			set
			{
			}
		}
	}
}
