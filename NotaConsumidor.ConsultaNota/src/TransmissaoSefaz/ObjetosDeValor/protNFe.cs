using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    [System.Xml.Serialization.XmlRootAttribute("protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public partial class TProtNFeBase
    {
        public TProtNFeInfProtBase infProt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TProtNFe : TProtNFeBase
    {
    }
}
