/*
 * Holds one NVE string; the product class turns lists of these into repeated NVE elements.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;

	public class TNFeInfNFeDetProdNVEv2
	{
		[XmlElementAttribute(Order = 1)]
		public string NVE { get; set; }
	}
}
