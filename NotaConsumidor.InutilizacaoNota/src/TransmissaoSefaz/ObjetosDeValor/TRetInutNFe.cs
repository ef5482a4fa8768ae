using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.InutilizacaoNota.TransmissaoSefaz.ObjetosDeValor
{
    /// <summary>
    /// Retorno do pedido de inutilização (retInutNFe).
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("retInutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TRetInutNFe
    {
        public TRetInutNFeInfInut infInut { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TRetInutNFeInfInut
    {
        public string tpAmb { get; set; }

        public string verAplic { get; set; }

        public string cStat { get; set; }

        public string xMotivo { get; set; }

        public string cUF { get; set; }

        public string ano { get; set; }

        public string CNPJ { get; set; }

        public string mod { get; set; }

        public string serie { get; set; }

        public string nNFIni { get; set; }

        public string nNFFin { get; set; }

        public string dhRecbto { get; set; }

        public string nProt { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }
}
