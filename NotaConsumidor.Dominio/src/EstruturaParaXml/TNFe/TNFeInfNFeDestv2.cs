namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using Belririx.Core._4._0.Extensions;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeDestv2
    {
        private string xNomeField;

        private TEnderecov2 enderDestField;

        private string ieField;

        private string iSUFField;

        private string idEstrangeiroField;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CNPJ { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order = 1)]
        public string CNPJString
        {
            get
            {
                return this.CNPJ != null ? this.CNPJ.ToString().PadLeft(14, '0') : null;
            }
            set
            {
                this.CNPJ = value.ToLong();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CPF { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CPF", Order = 2)]
        public string CPFString
        {
            get
            {
                return this.CPF != null ? this.CPF.ToString().PadLeft(11, '0') : null;
            }
            set
            {
                this.CPF = Int64.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string idEstrangeiro
        {
            get
            {
                return this.idEstrangeiroField;
            }
            set
            {
                this.idEstrangeiroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string xNome
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.xNomeField) ? this.xNomeField.Trim() : null;
            }
            set
            {
                this.xNomeField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public TEnderecov2 enderDest
        {
            get
            {
                return this.enderDestField;
            }
            set
            {
                this.enderDestField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public int indIEDest
        {
            get
            {
                return ConfiguracaoIndicadorIEDestinatario.NaoContribuinte.ValorInteiro;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string IE
        {
            get
            {
                return this.ieField;
            }
            set
            {
                this.ieField = value == null ? string.Empty : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IESpecified
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string ISUF
        {
            get
            {
                return this.iSUFField;
            }
            set
            {
                this.iSUFField = value == null ? null : value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ISUFSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(this.iSUFField);
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string IM { get; set;}

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IMSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(this.IM);
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNPJSpecified
        {
            get
            {
                return this.CNPJ != null;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPFStringSpecified
        {
            get
            {
                return this.CPF != null;
            }
            set
            {
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string email { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emailSpecified
        {
            get { return !string.IsNullOrWhiteSpace(email); }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsentoDoICMS
        {
            get
            {
                return string.IsNullOrEmpty(this.IE) || this.IE == "ISENTO";
            }
        }
    }
}
