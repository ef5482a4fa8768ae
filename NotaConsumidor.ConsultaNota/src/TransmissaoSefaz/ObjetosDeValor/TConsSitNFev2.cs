using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    [Serializable]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("consSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DesignerCategory("code")]
    public partial class TConsSitNFev2
    {
        public TConsSitNFev2()
        {
            this.xServ = "CONSULTAR";
            this.versao = NotaConsumidor.Dominio.PacoteXmlSchema.ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.ConsSitNFe;            
        }

        public TConsSitNFev2(String tpAmb, String chNFe) : this()
        {
            this.tpAmb = tpAmb;
            this.chNFe = chNFe;
        }


        public string tpAmb { get; set; }

        public string xServ { get; set; }

        public string chNFe { get; set; }

        [XmlAttribute(DataType = "token")]
        public string versao { get; set; }
    }
}
