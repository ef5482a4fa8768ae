using System;
using System.Xml.Serialization;
using Belririx.Core.Constante;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoIIv2 {
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement("vBC", Order = 01)]
		public string vBCbString {
			get { return ((this.vBC == 0) ? "0" : this.vBC.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vBC = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public decimal vDespAdu { get; set; }
		[XmlElement("vDespAdu", Order = 02)]
		public string vDespAduString {
			get { return ((this.vDespAdu == 0) ? "0" : this.vDespAdu.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vDespAdu = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public decimal vII { get; set; }
		[XmlElement("vII", Order = 03)]
		public string vIIString {
			get { return ((this.vII == 0) ? "0" : this.vII.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vII = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public decimal vIOF { get; set; }
		[XmlElement("vIOF", Order = 04)]
		public string vIOFString {
			get { return ((this.vIOF == 0) ? "0" : this.vIOF.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vIOF = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoIPIIPINTv2 {
		
		private string cSTField;

		[XmlIgnore]
		public string CST {
			get { return this.cSTField; }
			set { this.cSTField = ((value == null) ? null : value.Trim()); }
		}

		[System.Xml.Serialization.XmlElementAttribute("CST", Order=1)]
		public string CSTString {
			get { return this.cSTField.PadLeft(2, '0'); }
			set { this.cSTField = value; }
		}
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoIPIIPITribv2 {
		
		private string cSTField;
        
		private System.Nullable<decimal> vBCField;
		
		private System.Nullable<decimal> pIPIField;

		private System.Nullable<decimal> qUnidField;
        
        private System.Nullable<decimal> vUnidField;
		
		private System.Nullable<decimal> vIPIField;

		[XmlIgnore]
		public string CST {
			get { return this.cSTField; }
			set { this.cSTField = ((value == null) ? null : value.Trim()); }
		}

		[System.Xml.Serialization.XmlElementAttribute("CST", Order=1)]
		public string CSTString {
			get { return ((this.cSTField == null) ? null : this.cSTField.PadLeft(2, '0')); }
			set { this.cSTField = value; }
		}
		
		[XmlIgnore]
		public System.Nullable<decimal> vBC {
			get { return this.vBCField; }
			set { this.vBCField = value; }
		}

		[XmlIgnore]
		public bool vBCStringSpecified {
			get { return this.vBCField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("vBC", Order=2)]
		public string vBCString {
			get { return ((!this.vBCField.HasValue) ? string.Empty : this.vBCField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vBCField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		
		[XmlIgnore]
		public System.Nullable<decimal> pIPI {
			get { return this.pIPIField; }
			set { this.pIPIField = value; }
		}

		[XmlIgnore]
		public bool pIPIStringSpecified {
			get { return this.pIPIField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pIPI", Order=3)]
		public string pIPIString {
			get { return ((!this.pIPIField.HasValue) ? string.Empty : this.pIPIField.Value.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat)); }
			set { this.pIPIField = ((value == null) ? (System.Nullable<decimal>)null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat)); }
		}

		[XmlIgnore]
		public System.Nullable<decimal> qUnid {
			get { return this.qUnidField; }
			set { this.qUnidField = value; }
		}

		[XmlIgnore]
		public bool qUnidStringSpecified {
			get { return this.qUnidField.HasValue; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("qUnid", Order=4)]
		public string qUnidString {
			get { return (!this.qUnidField.HasValue) ? string.Empty : this.qUnidField.Value.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat); }
			set { this.qUnidField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnore]
		public System.Nullable<decimal> vUnid {
			get { return this.vUnidField; }
			set { this.vUnidField = value; }
		}

		[XmlIgnore]
		public bool vUnidStringSpecified {
			get { return this.vUnidField.HasValue; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vUnid", Order=5)]
		public string vUnidString {
			get { return (!this.vUnidField.HasValue) ? string.Empty : this.vUnidField.Value.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat); }
			set { this.vUnidField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnore]
		public System.Nullable<decimal> vIPI {
			get { return this.vIPIField; }
			set { this.vIPIField = value; }
		}

		[XmlIgnore]
		public bool vIPIStringSpecified {
			get { return this.vIPIField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("vIPI", Order=6)]
		public string vIPIString {
			get { return (!this.vIPIField.HasValue) ? string.Empty : this.vIPIField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vIPIField = ((value == null) ? (System.Nullable<decimal>)null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat)); }
		}
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoIPIv2 {
		
		private string cSeloField;

		private string cEnqField;

        [XmlIgnore]
        public Nullable<long> CNPJProd { get; set; }        
        [System.Xml.Serialization.XmlElementAttribute("CNPJProd", Order=1)]
        public string CNPJString
        {
            get { if (this.CNPJProd != null) return (this.CNPJProd.ToString().PadLeft(14, '0')); else return null; }
            set { if (long.Parse(value) != 0) this.CNPJProd = long.Parse(value); else this.CNPJProd = null; }
        }

        [XmlIgnore]
        public bool CNPJProdSpecified
        {
            get { return this.CNPJProd != null; }
            set { }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string cSelo {
			get { return this.cSeloField; }
			set { this.cSeloField = ((value == null) ? null : value.Trim()); }
		}

		[XmlIgnore]
		public bool cSeloSpecified {
			get { return !(this.cSeloField == null); }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="long")]
		public Nullable<long> qSelo { get; set; }

		[XmlIgnore]
		public bool qSeloSpecified {
			get { return this.qSelo.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public string cEnq {
			get { return this.cEnqField; }
			set { this.cEnqField = ((value == null) ? null : value.Trim()); }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public TNFeInfNFeDetImpostoIPIIPITribv2 IPITrib { get; set; }
		
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public TNFeInfNFeDetImpostoIPIIPINTv2 IPINT { get; set; }
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoISSQNv2 {
		
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement("vBC", Order=1)]
		public string vBCString {
			get { return ((this.vBC == 0) ? "0" : this.vBC.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vBC = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[System.Xml.Serialization.XmlIgnore()]
		public decimal vAliq { get; set; }
		[System.Xml.Serialization.XmlElementAttribute("vAliq", Order = 02)]
		public string vAliqString {
			get { return ((this.vAliq == 0) ? "0" : this.vAliq.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vAliq = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public decimal vISSQN { get; set; }
		[XmlElement("vISSQN", Order = 03)]
		public string vISSQNbString {
			get { return ((this.vISSQN == 0) ? "0" : this.vISSQN.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vISSQN = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public int cMunFG { get; set; }
		
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public string cListServ { get; set; }
		[XmlIgnore]
		public Nullable<decimal> vDeducao { get; set; }
		[XmlElement("vDeducao", Order = 06)]
		public string vDeducaoString {
			get { return (this.vDeducao == null ? null : this.vDeducao.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vDeducao = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public bool vDeducaoStringSpecified {
			get { return this.vDeducao.HasValue; }
			set { }
		}
		[XmlIgnore]
		public Nullable<decimal> vOutro { get; set; }
		[XmlElement("vOutro", Order = 07)]
		public string vOutroString {
			get { return (this.vOutro == null ? null : this.vOutro.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vOutro = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public bool vOutroStringSpecified {
			get { return this.vOutro.HasValue; }
			set { }
		}
		[XmlIgnore]
		public Nullable<decimal> vDescIncond { get; set; }
		[XmlElement("vDescIncond", Order = 08)]
		public string vDescIncondString {
			get { return (this.vDescIncond == null ? null : this.vDescIncond.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vDescIncond = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public bool vDescIncondStringSpecified {
			get { return this.vDescIncond.HasValue; }
			set { }
		}

		[XmlIgnore]
		public Nullable<decimal> vDescCond { get; set; }
		[XmlElement("vDescCond", Order = 09)]
		public string vDescCondString {
			get { return (this.vDescCond == null ? null : this.vDescCond.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vDescCond = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public bool vDescCondStringSpecified {
			get { return this.vDescCond.HasValue; }
			set { }
		}

		[XmlElement(Order=10)]
		public Nullable<int> indISSRet { get; set; }
		[XmlIgnore]
		public bool indISSRetSpecified {
			get { return this.indISSRet.HasValue; }
			set { }
		}
		[XmlIgnore]
		public Nullable<decimal> vISSRet { get; set; }
		[XmlElement("vISSRet", Order = 11)]
		public string vISSRetString {
			get { return (this.vISSRet == null ? null : this.vISSRet.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vISSRet = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public bool vISSRetStringSpecified {
			get { return this.vISSRet.HasValue; }
			set { }
		}
		[System.Xml.Serialization.XmlElementAttribute(Order=12)]
		public Nullable<int> indISS { get; set; }
		[XmlIgnore]
		public bool indISSSpecified {
			get { return this.indISS.HasValue; }
			set { }
		}
		[System.Xml.Serialization.XmlElementAttribute(Order=13)]
		public string cServico { get; set; }
		[System.Xml.Serialization.XmlElementAttribute(Order=14)]
		public Nullable<int> cMun { get; set; }
		
		[XmlIgnore]
		public bool cMunSpecified {
			get { return this.cMun.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=15)]
		public Nullable<int> cPais { get; set; }

		[XmlIgnore]
		public bool cPaisSpecified {
			get { return this.cPais.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=16)]
		public string nProcesso { get; set; }
		
		[System.Xml.Serialization.XmlElementAttribute(Order=17)]
		public Nullable<int> indIncentivo { get; set; }

		[XmlIgnore]
		public bool indIncentivoSpecified {
			get { return this.indIncentivo.HasValue; }
			set { }
		}
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoPISPISAliqv2 {
		
		private int cSTField;
		
		private decimal vBCField;
		
		private decimal pPISField;
		
		private decimal vPISField;

		[XmlIgnore]
		public int CST {
			get { return this.cSTField; }
			set { this.cSTField = value; }
		}

		[System.Xml.Serialization.XmlElementAttribute("CST", Order=1)]
		public string CSTString {
			get { return this.cSTField.ToString().PadLeft(2, '0'); }
			set { this.cSTField = int.Parse(value); }
		}
		
		[XmlIgnore]
		public decimal vBC {
			get { return this.vBCField; }
			set { this.vBCField = value; }
		}
		[XmlElement("vBC", Order = 02)]
		public string vBCString {
			get { return ((this.vBC == 0) ? "0" : this.vBCField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vBCField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		
		[XmlIgnore]
		public decimal pPIS {
			get { return this.pPISField; }
			set { this.pPISField = value; }
		}
		[XmlElement("pPIS", Order = 03)]
		public string pPISString {
			get { return ((this.pPIS == 0) ? "0" : this.pPISField.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat)); }
			set { this.pPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		[XmlIgnore]
		public decimal vPIS {
			get { return this.vPISField; }
			set { this.vPISField = value; }
		}
		[XmlElement("vPIS", Order = 04)]
		public string vPISString {
			get { return ((this.vPIS == 0) ? "0" : this.vPISField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
	}
	
	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoPISPISNTv2 {
		
		private int cSTField;

		[XmlIgnore]
		public int CST {
			get { return this.cSTField; }
			set { this.cSTField = value; }
		}

		[System.Xml.Serialization.XmlElementAttribute("CST", Order=1)]
		public string CSTString {
			get { return this.cSTField.ToString().PadLeft(2, '0'); }
			set { this.cSTField = int.Parse(value); }
		}
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TNFeInfNFeDetImpostoPISPISOutrv2 {
		
		private int cSTField;
		
		private System.Nullable<decimal> vBCField;
		
		private System.Nullable<decimal> pPISField;

		private System.Nullable<decimal> qBCProdField;
        
        private System.Nullable<decimal> vAliqProdField;
		
		private decimal vPISField;

		[XmlIgnore]
		public int CST {
			get { return this.cSTField; }
			set { this.cSTField = value; }
		}

		[System.Xml.Serialization.XmlElementAttribute("CST", Order=1)]
		public string CSTString {
			get { return this.cSTField.ToString().PadLeft(2, '0'); }
			set { this.cSTField = int.Parse(value); }
		}
		
		[XmlIgnore]
		public System.Nullable<decimal> vBC {
			get { return this.vBCField; }
			set { this.vBCField = value; }
		}

		[XmlIgnore]
		public bool vBCStringSpecified {
			get { return this.vBCField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("vBC", Order=2)]
		public string vBCString {
			get { return (!this.vBCField.HasValue) ? null : ((this.vBC == 0) ? "0" : this.vBCField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vBCField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
		
		[XmlIgnore]
		public System.Nullable<decimal> pPIS {
			get { return this.pPISField; }
			set { this.pPISField = value; }
		}

		[XmlIgnore]
		public bool pPISStringSpecified {
			get { return this.pPISField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pPIS", Order=3)]
		public string pPISString {
			get { return (!this.pPISField.HasValue) ? null : ((this.pPIS == 0) ? "0" : this.pPISField.Value.ToString("##0.00##", Constantes.CultureEnUS.NumberFormat)); }
			set { this.pPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnore]
		public Nullable<decimal> qBCProd {
			get { return this.qBCProdField; }
			set { this.qBCProdField = value; }
		}

		[XmlIgnore]
		public bool qBCProdStringSpecified {
			get { return this.qBCProdField.HasValue; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("qBCProd", Order = 4)]
		public string qBCProdString {
			get { return (!this.qBCProdField.HasValue) ? null : ((this.qBCProdField == 0) ? "0" : this.qBCProdField.Value.ToString("###########0.0000", Constantes.CultureEnUS.NumberFormat)); }
			set { this.qBCProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[XmlIgnore]
		public Nullable<decimal> vAliqProd {
			get { return this.vAliqProdField; }
			set { this.vAliqProdField = value; }
		}

		[XmlIgnore]
		public bool vAliqProdStringSpecified {
			get { return this.vAliqProdField.HasValue; }
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("vAliqProd", Order=5)]
		public string vAliqProdString {
			get { return (!this.vAliqProdField.HasValue) ? null : ((this.vAliqProdField == 0) ? "0" : this.vAliqProdField.Value.ToString("##########0.0000", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vAliqProdField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}


		[XmlIgnore]
		public decimal vPIS {
			get { return this.vPISField; }
			set { this.vPISField = value; }
		}
		[XmlElement("vPIS", Order = 6)]
		public string vPISString {
			get { return ((this.vPIS == 0) ? "0" : this.vPISField.ToString("############0.00", Constantes.CultureEnUS.NumberFormat)); }
			set { this.vPISField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}
	}

}
