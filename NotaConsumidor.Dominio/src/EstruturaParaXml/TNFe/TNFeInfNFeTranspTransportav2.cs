using System;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
	[SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class TNFeInfNFeTranspTransportav2 {
		
		private System.Nullable<long> cnpjField;
		
		private System.Nullable<long> cpfField;
		
		private string xNomeField;
		
		private string ieField;
		
		private string xEnderField;
		
		private string xMunField;
		
		private string ufField;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<long> CNPJ {
			get {
				return this.cnpjField;
			}
			set {
				this.cnpjField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("CNPJ", Order=1)]
		public string CNPJString {
			get {
				if (this.cnpjField.HasValue == true) {
					return this.cnpjField.ToString().PadLeft(14, '0');
				}
				return null;
			}
			set {
				this.cnpjField = long.Parse(value);
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CNPJStringSpecified {
			get {
				return this.cnpjField.HasValue;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Nullable<long> CPF {
			get {
				return this.cpfField;
			}
			set {
				this.cpfField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("CPF", Order=2)]
		public string CPFString {
			get {
				if (this.cpfField.HasValue == true) {
					return this.cpfField.ToString().PadLeft(11, '0');
				}
				return null;
			}
			set {
				this.cpfField = long.Parse(value);
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CPFSpecified {
			get {
				return this.cpfField.HasValue;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string xNome {
			get {
				return this.xNomeField;
			}
			set {
				this.xNomeField = (value == null ? null : value.Trim());
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool xNomeSpecified {
			get {
				return this.xNomeField != null;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public string IE {
			get {
				return this.ieField;
			}
			set {
				this.ieField = (value == null ? null : value.Trim());
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IESpecified {
			get {
				return this.ieField != null;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public string xEnder {
			get {
				return this.xEnderField;
			}
			set {
				this.xEnderField = (value == null ? null : value.Trim());
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool xEnderSpecified {
			get {
				return this.xEnderField != null;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public string xMun {
			get {
				return this.xMunField;
			}
			set {
				this.xMunField = (value == null ? null : value.Trim());
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool xMunSpecified {
			get {
				return this.xMunField != null;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
		public string UF {
			get {
				return this.ufField;
			}
			set {
				this.ufField = (value == null ?  null : value.Trim());
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UFSpecified {
			get {
				return this.ufField != null;
			}
			set { }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public long? CPFCNPJ {
			get {
				return this.cnpjField.HasValue && this.cnpjField != 0
					? this.cnpjField
					: this.cpfField.HasValue && this.cpfField != 0
					? this.cpfField
					: (long?)null;
			}
			set {
				if (value != null) {
					if (value.Value > 99999999999) {
						this.cnpjField = (value);
					} else {
						this.cpfField = (value);
					}
				}
			}
		}
	}
}
