using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Globalization;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    public class TProtNFeInfProtBase
    {
        public int? tpAmb { get; set; }

        public string verAplic { get; set; }

        public string chNFe { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime dhRecbto
        {
            get
            {
                if (DateTimeOffset.TryParseExact(dhRecbtoFuso, new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                CultureInfo.InvariantCulture, DateTimeStyles.None, out var resultado))
                    return resultado.DateTime;
                return DateTime.Now;
            }
            set
            {
                dhRecbtoFuso = value.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
        }
        [System.Xml.Serialization.XmlElement("dhRecbto")]
        public string dhRecbtoFuso { get; set; }

        public string nProt { get; set; }

        public string digVal { get; set; }

        public string cStat { get; set; }

        public string xMotivo { get; set; }

        public string cMsg { get; set; }

        public string xMsg { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Id { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TProtNFeInfProtv2 : TProtNFeInfProtBase
    {

    }
}
