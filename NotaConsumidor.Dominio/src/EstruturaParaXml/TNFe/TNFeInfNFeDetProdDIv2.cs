using System;
using System.Xml.Serialization;
using System.Collections.Generic;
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
	public class TNFeInfNFeDetProdDIv2
	{
		private string nDIField;

		private string xLocDesembField;

		private string uFDesembField;

		private string cExportadorField;

		[System.Xml.Serialization.XmlElementAttribute(Order = 1)]
		public string nDI
		{
			get
			{
				return this.nDIField;
			}
			set
			{
				this.nDIField = value == null ? null : value.Trim();
			}
		}

		[XmlIgnore]
		public DateTime dDI { get; set; }

		[XmlElement("dDI", Order = 2)]
		public string dDIString
		{
			get { return dDI.ToString("yyyy-MM-dd"); }
			set { dDI = DateTime.Parse(value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 3)]
		public string xLocDesemb
		{
			get
			{
				return this.xLocDesembField;
			}
			set
			{
				this.xLocDesembField = value == null ? null : value.Trim();
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 4)]
		public string UFDesemb
		{
			get
			{
				return this.uFDesembField;
			}
			set
			{
				this.uFDesembField = value == null ? null : value.Trim();
			}
		}

		[XmlIgnore]
		public DateTime dDesemb { get; set; }

		[XmlElement("dDesemb", Order = 5)]
		public string dDesembString
		{
			get { return dDesemb.ToString("yyyy-MM-dd"); }
			set { dDesemb = DateTime.Parse(value); }
		}

		[XmlElementAttribute(Order = 6)]
		public int? tpViaTransp { get; set; }

		[XmlIgnoreAttribute()]
		public bool tpViaTranspSpecified
		{
			get { return tpViaTransp.HasValue; }
			set { }
		}

		[XmlIgnore]
		public decimal? vAFRMM { get; set; }

		[XmlElement("vAFRMM", Order = 7)]
		public string vAFRMMString
		{
			get { return vAFRMM == null ? null : vAFRMM.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { vAFRMM = !string.IsNullOrEmpty(value) ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null; }
		}

		[XmlIgnore]
		public bool vAFRMMStringSpecified
		{
			get { return vAFRMM.HasValue; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute(Order = 8)]
		public int? tpIntermedio { get; set; }

		[XmlIgnoreAttribute()]
		public bool tpIntermedioSpecified
		{
			get { return tpIntermedio.HasValue; }
			set { }
		}

		[XmlIgnore]
		public long? CNPJ { get; set; }

		[XmlElement("CNPJ", Order = 9)]
		public string CNPJString
		{
			get { return CNPJ == null ? null : CNPJ.ToString().PadLeft(14, '0'); }
			set { CNPJ = !string.IsNullOrEmpty(value) ? long.Parse(value) : (long?)null; }
		}

		[XmlIgnoreAttribute()]
		public bool CNPJStringSpecified
		{
			get { return CNPJ.HasValue; }
			set { }
		}

		[XmlElementAttribute(Order = 10)]
		public string UFTerceiro { get; set; }


		[System.Xml.Serialization.XmlElementAttribute(Order = 11)]
		public string cExportador
		{
			get
			{
				return this.cExportadorField;
			}
			set
			{
				this.cExportadorField = value == null ? null : value.Trim();
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("adi", Order = 12)]
		public List<TNFeInfNFeDetProdDIAdiv2> adi { get; set; }
	}
}
