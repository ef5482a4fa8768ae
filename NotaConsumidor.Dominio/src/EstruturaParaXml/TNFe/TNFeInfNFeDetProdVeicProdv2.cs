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
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	public class TNFeInfNFeDetProdVeicProdv2
	{
		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public int tpOp
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 2)]
		public string chassi
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public string cCor
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 4)]
		public string xCor
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 5)]
		public string pot
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 6)]
		public string cilin
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 7)]
		public string pesoL
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 8)]
		public string pesoB
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 9)]
		public string nSerie
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 10)]
		public string tpComb
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 11)]
		public string nMotor
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 12)]
		public string CMT
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 13)]
		public string dist
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 14)]
		public int anoMod
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 15)]
		public int anoFab
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 16)]
		public string tpPint
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 17)]
		public int tpVeic
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 18)]
		public int espVeic
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 19)]
		public string VIN
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 20)]
		public int condVeic
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 21)]
		public int cMod
		{
			get; set;
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int cCorDENATRAN
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute("cCorDENATRAN", Order = 22)]
		public string cCorDENATRANString
		{
			get { return cCorDENATRAN.ToString().PadLeft(2, '0'); }
			set { cCorDENATRAN = Convert.ToInt32(value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 23)]
		public int lota
		{
			get; set;
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 24)]
		public int tpRest
		{
			get; set;
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool cCorDENATRANStringSpecified
		{
			get { return true; }
			set { }
		}
	}
}
