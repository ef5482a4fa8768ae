namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using Belririx.Core.Constante;
    using System.Collections.Generic;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class TNFeInfNFeCobrv2
    {
        private TNFeInfNFeCobrFatv2 fatField;

        private List<TNFeInfNFeCobrDupv2> dupField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public TNFeInfNFeCobrFatv2 fat
        {
            get
            {
                return this.fatField;
            }
            set
            {
                this.fatField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dup", Order = 2)]
        public List<TNFeInfNFeCobrDupv2> dup
        {
            get
            {
                return this.dupField;
            }
            set
            {
                this.dupField = value;
            }
        }
    }
}
