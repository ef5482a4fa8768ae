using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [DesignerCategory("code")]
    [Serializable]
    public class TNFeInfNFeTranspVolLacresv2 
    {

        private string nLacreField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string nLacre
        {
            get
            {
                return nLacreField;
            }
            set
            {
                nLacreField = value == null ? null : value.Trim();
            }
        }
    }
}
