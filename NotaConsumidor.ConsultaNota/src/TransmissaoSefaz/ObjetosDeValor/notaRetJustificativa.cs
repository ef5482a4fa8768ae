using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("procEventoNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TProcEvento
    {
        private TRetEvento _retEventoField;
        private TEvento _eventoField;

        public TEvento evento
        {
            get { return _eventoField; }
            set { _eventoField = value; }
        }

        public TRetEvento retEvento
        {
            get { return _retEventoField; }
            set { _retEventoField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retEvento")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TRetEvento
    {
        public TRetEventoInfEvento infEvento { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }
    }

}
