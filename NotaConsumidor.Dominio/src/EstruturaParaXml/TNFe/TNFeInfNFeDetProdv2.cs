namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Xml.Serialization;

	using Belririx.Core._4._0.Extensions;
	using Belririx.Core;

	using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
	using NotaConsumidor.Dominio.Extensoes;

	using Varejo.Core.Extensions;
	using Belririx.Core.Constante;

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
	public class TNFeInfNFeDetProdv2
	{
		private string cProdField;
		private string cEANField;
		private string xProdField;
		private string nCMField;
		private string eXTIPIField;
		private string uComField;

		private string cEANTribField;

		private string uTribField;

		private decimal vUnTribField;

		private decimal? vFreteField;
		private decimal? vSegField;
		private decimal? vDescField;

		private string cestField;
		
		[XmlElementAttribute(Order = 1)]
		public string cProd
		{
			get { return this.cProdField; }
			set { this.cProdField = value == null ? null : value.Trim(); }
		}

		[XmlIgnore]
		public string cEAN
		{
			get { return this.cEANField; }
			set { this.cEANField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("cEAN", Order = 2)]
		public string cEANString
		{
			get { return this.cEANField ?? ""; }
			set { this.cEANField = value; }
		}

		[XmlIgnore]
		public string xProd
		{
			get { return this.xProdField; }
			set { this.xProdField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("xProd", Order = 3)]
		public string xProdXml
		{
			get { return this.xProdField.RemoverInvalidos(); }
			set { this.xProdField = value == null ? null : value.Trim(); }
		}

		[XmlIgnore]
		public string NCM
		{
			get { return this.nCMField; }
			set { this.nCMField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("NCM", Order = 4)]
		public string NCMXml
		{
			get { return NCM.RemoverInvalidos(); }
			set { this.nCMField = value == null ? null : value.Trim(); }
		}
		[XmlIgnoreAttribute()]
		public bool NCMSpecified
		{
			get { return this.nCMField != null; }
			set {}
		}


		private static readonly Func<TNFeInfNFeDetProdNVEv2, string> TNFeInfNFeDetProdNVEv2ToString = i => i.NVE;
		private static readonly Func<string, TNFeInfNFeDetProdNVEv2> stringToTNFeInfNFeDetProdNVEv2 = v => new TNFeInfNFeDetProdNVEv2() { NVE = v };
		[XmlIgnore]
		public virtual IList<TNFeInfNFeDetProdNVEv2> NVE { get; set; }
		[XmlElement(Order = 5, ElementName = "NVE")]
		public string[] NVEArray
		{
			get { return NVE == null ? null : NVE.Select(TNFeInfNFeDetProdNVEv2ToString).ToArray(); }
			set { NVE = value == null ? null : new List<TNFeInfNFeDetProdNVEv2>(value.Select(stringToTNFeInfNFeDetProdNVEv2)); }
		}
		[XmlIgnore]
		public bool NVEArraySpecified { get { return NVE != null && NVE.Count > 0; } set { } }

		[XmlElement(DataType = "token", Order = 6)]
		public string CEST
		{
			get {
				return cestField;
			}
			set {
				cestField = value;
			}
		}
	
		[XmlIgnore]
		public bool CESTSpecified {
			get { return cestField.HasValue(); }
			set {
			}
		}

		[XmlElement( Order = 7)]
		public string cBenef { get; set; }

		[XmlIgnore]
		public bool cBenefSpecified {
			get { return cBenef.HasValue();}
			set { }
		}

		[XmlElementAttribute(Order = 8)]
		public string EXTIPI
		{
			get {
				return this.eXTIPIField;
			}
			set {
				this.eXTIPIField = value == null ? null : value.Trim();
			}
		}

		[XmlIgnoreAttribute()]
		public bool EXTIPISpecified {
			get { return this.eXTIPIField != null; }
			set {}
		}

		[DataObjectField(false, false, false, 4)]
		[XmlElementAttribute(Order = 9)]
		public int CFOP { get; set; }

		[XmlIgnore]
		public string uCom
		{
			get { return this.uComField; }
			set { this.uComField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("uCom", Order = 10)]
		public string uComXml
		{
			get { return this.uComField.RemoverInvalidos(); }
			set { this.uComField = value == null ? null : value.Trim(); }
		}

		[XmlIgnore]
		public decimal qCom { get; set; }
		[XmlElementAttribute("qCom", Order = 11)]
		public string qComString
		{
			get { return qCom == 0 ? "0" : qCom.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat); }
			set { qCom = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnoreAttribute()]
		public decimal vUnCom { get; set; }

		[XmlElementAttribute("vUnCom", Order = 12)]
		public string vUnComString
		{
			get { return vUnCom == 0 ? "0" : String.Format(Constantes.CultureEnUS.NumberFormat, "{0:0.00########}", vUnCom); }
			set { vUnCom = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnoreAttribute()]
		public decimal vProd { get; set; }
		[XmlElementAttribute("vProd", Order = 13)]
		public string vProdString
		{
			get { return vProd == 0 ? "0" : vProd.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { vProd = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}


		[XmlIgnore]
		public string cEANTrib
		{
			get { return this.cEANTribField; }
			set { this.cEANTribField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("cEANTrib", Order = 14)]
		public string cEANTribString
		{
			get { return this.cEANTribField ?? ""; }
			set { this.cEANTribField = value; }
		}

		[XmlIgnore]
		public string uTrib
		{
			get { return this.uTribField; }
			set { this.uTribField = value == null ? null : value.Trim(); }
		}
		[XmlElementAttribute("uTrib", Order = 15)]
		public string uTribXml
		{
			get { return this.uTribField.RemoverInvalidos(); }
			set { this.uTribField = value == null ? null : value.Trim(); }
		}

		[XmlIgnoreAttribute()]
		public decimal qTrib { get; set; }
		[XmlElementAttribute("qTrib", Order = 16)]
		public string qTribString
		{
			get { return qTrib == 0 ? "0" : qTrib.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat); }
			set { qTrib = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnore]
		public decimal vUnTrib
		{
			get { return this.vUnTribField; }
			set { this.vUnTribField = value; }
		}
		[XmlElementAttribute("vUnTrib", Order = 17)]
		public string vUnTribString
		{
			get { return vUnTrib == 0 ? "0" : String.Format(Constantes.CultureEnUS.NumberFormat, "{0:0.00########}", vUnTrib); }
			set { vUnTrib = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnoreAttribute()]
		public decimal? vFrete
		{
			get { return (this.vFreteField.HasValue && this.vFreteField != 0) ? this.vFreteField : null; }
			set { this.vFreteField = value; }
		}
		[XmlElementAttribute("vFrete", Order = 18)]
		public string vFreteString
		{
			get
			{
				return (this.vFreteField.HasValue && this.vFreteField != 0)
					? this.vFreteField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)
					: null;
			}
			set { this.vFreteField = (value != null && value != "0") ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null; }
		}
		[XmlIgnoreAttribute()]
		public bool vFreteStringSpecified
		{
			get { return vFreteField.HasValue; }
			set { }
		}

		[XmlIgnoreAttribute()]
		public decimal? vSeg
		{
			get { return (this.vSegField.HasValue && this.vSegField != 0) ? this.vSegField : null; }
			set { this.vSegField = value; }
		}
		[XmlElementAttribute("vSeg", Order = 19)]
		public string vSegString
		{
			get
			{
				return (this.vSegField.HasValue && this.vSegField != 0)
					? this.vSegField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)
					: null;
			}
			set { this.vSegField = (value != null && value != "0") ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null; }
		}
		[XmlIgnoreAttribute()]
		public bool vSegStringSpecified
		{
			get { return vSegField.HasValue; }
			set { }
		}

		[XmlIgnoreAttribute()]
		public decimal? vDesc
		{
			get { return (this.vDescField.HasValue && this.vDescField != 0) ? this.vDescField : null; }
			set { this.vDescField = value; }
		}
		[XmlElementAttribute("vDesc", Order = 20)]
		public string vDescString
		{
			get
			{
				return (this.vDescField.HasValue && this.vDescField != 0)
					? this.vDescField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)
					: null;
			}
			set { this.vDescField = (value != null && value != "0") ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null; }
		}
		[XmlIgnoreAttribute()]
		public bool vDescStringSpecified
		{
			get { return vDescField.HasValue; }
			set { }
		}

		[XmlIgnoreAttribute()]
		public decimal? vOutro { get; set; }
		[XmlElementAttribute("vOutro", Order = 21)]
		public string vOutroString
		{
			get { return (vOutro != null && vOutro != 0) ? vOutro.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat) : null; }
			set
			{
				if (value != null && value != "0")
					vOutro = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);
				else
					vOutro = null;
			}
		}

		[XmlElementAttribute(Order = 22)]
		public int? indTot { get; set; }

		[XmlElementAttribute("DI", Order = 23)]
		public List<TNFeInfNFeDetProdDIv2> DI { get; set; }

		[XmlElementAttribute("detExport", Order = 24)]
		public List<TNFeInfNFeDetProdDetExportv2> detExport { get; set; }

		[XmlElementAttribute(Order = 25)]
		public string xPed { get; set; }

		[XmlIgnoreAttribute()]
		public bool nItemPedSpecified { get { return nItemPed != null; } set { } }

		[XmlElementAttribute(Order = 26)]
		public int? nItemPed { get; set; }

		[XmlElement(Order = 27)]
		public string nFCI { get; set; }

		[XmlIgnoreAttribute()]
		public int? genero { get; set; }

		[XmlElementAttribute("veicProd", Order = 28)]
		public TNFeInfNFeDetProdVeicProdv2 veicProd { get; set; }

		[XmlElementAttribute("med", Order = 29)]
		public List<TNFeInfNFeDetProdMedv2> med { get; set; }

		[XmlElementAttribute("arma", Order = 30)]
		public List<TNFeInfNFeDetProdArmav2> arma { get; set; }

		[XmlElement("comb", Order = 31)]
		public TNFeInfNFeDetProdCombv2 comb { get; set; }

		[XmlElement(Order = 32)]
		public string nRECOPI { get; set; }


		[XmlIgnore]
		public decimal ValorTotalIncluindoDespesas => vProd + (vOutro ?? 0) - (vDesc ?? 0) + (vFrete ?? 0) + (vSeg ?? 0);

		public bool QComValido()
		{
			return Regex.IsMatch(this.qComString, @"^\d{0,11}.\d{0,4}$");
		}

		public bool QTribValido()
		{
			return Regex.IsMatch(this.qTribString, @"^\d{0,11}.\d{0,4}$");
		}

		public bool NVEInformado { get { return NVE != null && NVE.Count > 0; } }

		public bool ControleImportacaoInformado { get { return this.detExport != null; } }
	}
}
