using System;
using System.Xml.Serialization;
using Belririx.Core.Constante;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
	[SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class TNFeInfNFeTotalRetTribv2 {  

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vRetPIS { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vRetPISStringSpecified {
			get { return this.vRetPIS != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vRetPIS", Order=1)]
		public string vRetPISString {
			get { return this.vRetPIS == null ? null : this.vRetPIS.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vRetPIS = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vRetCOFINS { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vRetCOFINSStringSpecified {
			get { return this.vRetCOFINS != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vRetCOFINS", Order=2)]
		public string vRetCOFINSString {
			get { return this.vRetCOFINS == null ? null : this.vRetCOFINS.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vRetCOFINS = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vRetCSLL { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vRetCSLLStringSpecified {
			get { return this.vRetCSLL != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vRetCSLL", Order=3)]
		public string vRetCSLLtring {
			get { return this.vRetCSLL == null ? null : this.vRetCSLL.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vRetCSLL = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		} 

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vBCIRRF { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vBCIRRFStringSpecified {
			get { return this.vBCIRRF != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vBCIRRF", Order=4)]
		public string vBCIRRFString {
			get { return this.vBCIRRF == null ? null : this.vBCIRRF.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vBCIRRF = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		} 

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vIRRF { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vIRRFStringSpecified {
			get { return this.vIRRF != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vIRRF", Order=5)]
		public string vIRRFString {
			get { return this.vIRRF == null ? null : this.vIRRF.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vIRRF = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		} 

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vBCRetPrev { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vBCRetPrevStringSpecified {
			get { return this.vBCRetPrev != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vBCRetPrev", Order=6)]
		public string vBCRetPrevString {
			get { return this.vBCRetPrev == null ? null : this.vBCRetPrev.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vBCRetPrev = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		} 

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<decimal> vRetPrev { get; set; }

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool vRetPrevStringSpecified {
			get { return this.vRetPrev != null; }
			set { }
		}

		[System.Xml.Serialization.XmlElementAttribute("vRetPrev", Order=7)]
		public string vRetPrevString {
			get { return this.vRetPrev == null ? null : this.vRetPrev.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vRetPrev = value == null ? (decimal?) null : decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		} 

	}
}
