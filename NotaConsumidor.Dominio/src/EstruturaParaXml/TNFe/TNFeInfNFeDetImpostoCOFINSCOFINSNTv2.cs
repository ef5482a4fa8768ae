namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSNTv2
    {
        private int cSTField;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int CST
        {
            get
            {
                return this.cSTField;
            }
            set
            {
                this.cSTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CST", Order = 1)]
        public string CSTString
        {
            get
            {
                return this.cSTField.ToString().PadLeft(2, '0');
            }
            set
            {
                this.cSTField = Int32.Parse(value);
            }
        }
    }
}
