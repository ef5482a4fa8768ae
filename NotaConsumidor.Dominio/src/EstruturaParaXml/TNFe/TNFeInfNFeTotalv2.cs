using System;
using System.Xml.Serialization;
using Belririx.Core.Constante;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
	
	
	[SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class TNFeInfNFeTotalv2 {   
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public TNFeInfNFeTotalICMSTotv2 ICMSTot { get; set; }  

		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public TNFeInfNFeTotalISSQNtotv2 ISSQNtot { get; set; }  

		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public TNFeInfNFeTotalRetTribv2 retTrib { get; set; } 
	}
}
