using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TVeiculoReboque1v2
    {

        private string placaField;

        private string ufField;

        private string rNTCField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string placa
        {
            get
            {
                return placaField;
            }
            set
            {
                placaField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string UF
        {
            get
            {
                return ufField;
            }
            set
            {
                ufField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string RNTC
        {
            get
            {
                return rNTCField;
            }
            set
            {
                rNTCField = value == null ? null : value.Trim();
            }
        }
    }
}
