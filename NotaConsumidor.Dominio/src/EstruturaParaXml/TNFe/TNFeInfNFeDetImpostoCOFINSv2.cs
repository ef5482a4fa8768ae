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
    public class TNFeInfNFeDetImpostoCOFINSv2
    {
        private TNFeInfNFeDetImpostoCOFINSCOFINSAliqv2 cOFINSAliqField;

        private TNFeInfNFeDetImpostoCOFINSCOFINSQtdev2 cOFINSQtdeField;

        private TNFeInfNFeDetImpostoCOFINSCOFINSNTv2 cOFINSNTField;

        private TNFeInfNFeDetImpostoCOFINSCOFINSOutrv2 cOFINSOutrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public TNFeInfNFeDetImpostoCOFINSCOFINSAliqv2 COFINSAliq
        {
            get
            {
                return this.cOFINSAliqField;
            }
            set
            {
                this.cOFINSAliqField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public TNFeInfNFeDetImpostoCOFINSCOFINSQtdev2 COFINSQtde
        {
            get
            {
                return this.cOFINSQtdeField;
            }
            set
            {
                this.cOFINSQtdeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public TNFeInfNFeDetImpostoCOFINSCOFINSNTv2 COFINSNT
        {
            get
            {
                return this.cOFINSNTField;
            }
            set
            {
                this.cOFINSNTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public TNFeInfNFeDetImpostoCOFINSCOFINSOutrv2 COFINSOutr
        {
            get
            {
                return this.cOFINSOutrField;
            }
            set
            {
                this.cOFINSOutrField = value;
            }
        }
    }
}
