using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Belririx.Core.Constante;
using Varejo.Core.Extensions;
using Belririx.Core;

// Esse código foi gerado automaticamente por xsd, Versão=2.0.50727.42.

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	public class TNFeInfNFeDetProdMedv2
	{
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public string nLote { get; set; }

		[XmlIgnore]
		public decimal qLote { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("qLote", Order = 2)]
		public string qLoteString
		{
			get { return qLote.ToString("##0.000", Constantes.CultureEnUS.NumberFormat); }
			set { qLote = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.DateTime dFab { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("dFab", Order = 3)]
		public string dFabString
		{
			get { return dFab.ToString("yyyy-MM-dd"); }
			set { dFab = DateTime.Parse(value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.DateTime dVal { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("dVal", Order = 4)]
		public string dValString
		{
			get { return dVal.ToString("yyyy-MM-dd"); }
			set { dVal = DateTime.Parse(value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal vPMC { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vPMC", Order = 5)]
		public string vPMCString
		{
			get { return vPMC.ToString("##0.00", Constantes.CultureEnUS.NumberFormat); }
			set { vPMC = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
	}
}
