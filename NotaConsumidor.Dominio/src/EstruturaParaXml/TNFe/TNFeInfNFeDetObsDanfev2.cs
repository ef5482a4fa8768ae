#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetObsDanfev2 {
        
        /// <remarks/>
        [XmlElement(Order = 1)]
        public string TextoLivre { get; set; }
    }
}
