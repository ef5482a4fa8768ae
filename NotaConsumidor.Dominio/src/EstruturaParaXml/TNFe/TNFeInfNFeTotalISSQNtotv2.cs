using System;
using System.Xml.Serialization;
using Belririx.Core.Constante;
using System.Globalization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
	
	[SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class TNFeInfNFeTotalISSQNtotv2 {  
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vServ { get; set; }
		
		[XmlIgnore]
		public bool vServStringSpecified { get { return this.vServ != null; } set {  } }
		
		[XmlElement("vServ", Order=1)]
		public string vServString {
			get { return this.vServ == null ? null : this.vServ.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vServ = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vBC { get; set; }

		[XmlIgnore]
		public bool vBCStringSpecified { get { return this.vBC != null; } set {  } }

		[XmlElement("vBC", Order = 2)]
		public string vBCString {
			get { return this.vBC == null ? null : this.vBC.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vBC = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vISS { get; set; }

		[XmlIgnore]
		public bool vISSStringSpecified { get { return this.vISS != null; } set {  } }

		[XmlElement("vISS", Order=3)]
		public string vISSString {
			get { return this.vISS == null ? null : this.vISS.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set {  this.vISS = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vPIS { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vPISStringSpecified { get { return this.vPIS != null; } set {  } }

		[XmlElement("vPIS", Order=4)]
		public string vPISString {
			get { return this.vPIS == null ? null : this.vPIS.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vPIS = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal? vCOFINS { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vCOFINSStringSpecified { get { return this.vCOFINS != null; } set {  } }

		[System.Xml.Serialization.XmlElementAttribute("vCOFINS", Order=5)]
		public string vCOFINSString {
			get { return this.vCOFINS == null ? null : this.vCOFINS.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vCOFINS = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<DateTime> dCompet { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dCompetStringSpecified { get { return this.dCompet != null; } set {  } }

		[System.Xml.Serialization.XmlElementAttribute("dCompet", Order=6)]
		public string dCompetString {
			get { return this.dCompet == null ? null : this.dCompet.Value.ToString("yyyy-MM-dd"); }
			set { this.dCompet = string.IsNullOrEmpty(value) == true ? (DateTime?) null : DateTime.ParseExact(value,"yyyy-MM-dd",CultureInfo.InvariantCulture); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vDeducao { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vDeducao", Order=7)]
		public string vDeducaoString {
			get { return this.vDeducao == null ? null : this.vDeducao.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vDeducao = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat);}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vDeducaoStringSpecified {  get { return this.vDeducao != null; } set {  }  }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vOutro { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vOutro", Order=8)]
		public string vOutroString {
			get { return this.vOutro == null ? null : this.vOutro.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vOutro = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vOutroStringSpecified {  get { return this.vOutro != null; } set {  }  }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vDescIncond { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vDescIncond", Order=9)]
		public string vDescIncondString {
			get { return this.vDescIncond == null ? null : this.vDescIncond.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vDescIncond = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vDescIncondStringSpecified {  get { return this.vDescIncond != null; } set {  }  }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vDescCond { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vDescCond", Order=10)]
		public string vDescCondString {
			get { return this.vDescCond == null ? null : this.vDescCond.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vDescCond = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vDescCondStringSpecified {  get { return this.vDescCond != null; } set {  }  }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vISSRet { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("vISSRet", Order=11)]
		public string vISSRetString {
			get { return this.vISSRet == null ? null : this.vISSRet.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vISSRet = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vISSRetStringSpecified {  get { return this.vISSRet != null; } set {  }  }

		[System.Xml.Serialization.XmlElementAttribute(Order=12)]
		public Nullable<int> cRegTrib { get; set; }

		
		[XmlIgnore]
		public bool cRegTribSpecified { get { return cRegTrib != null && cRegTrib.Value != 0; } set {  } }

	}
}
