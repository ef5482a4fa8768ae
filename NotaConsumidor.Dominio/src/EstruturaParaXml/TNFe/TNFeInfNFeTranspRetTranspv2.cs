using System;
using System.Xml.Serialization;
using Belririx.Core.Constante;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
	
	
	[SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class TNFeInfNFeTranspRetTranspv2 {
        [System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal vServ { get; set; }  

		[System.Xml.Serialization.XmlElementAttribute("vServ",Order=1)]
		public string vServString {
			get { return vServ == 0m ? "0" : this.vServ.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vServ = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}  
			
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal vBCRet { get; set; }  

		[System.Xml.Serialization.XmlElementAttribute("vBCRet",Order=2)]
		public string vBCRetString {
			get { return vBCRet == 0m ? "0" : this.vBCRet.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vBCRet = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}  

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal pICMSRet { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("pICMSRet",Order=3)]
		public string pICMSRetString {
			get { return pICMSRet == 0m ? "0" : this.pICMSRet.ToString("##0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.pICMSRet = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}  
			
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public decimal vICMSRet { get; set; }  

		[System.Xml.Serialization.XmlElementAttribute("vICMSRet",Order=4)]
		public string vICMSRetString {
			get { return vICMSRet == 0m ? "0" : this.vICMSRet.ToString("############0.00", Constantes.CultureEnUS.NumberFormat); }
			set { this.vICMSRet = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); }
		}  
			
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public int CFOP { get; set; }
			
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public int cMunFG { get; set; }
	}
}
