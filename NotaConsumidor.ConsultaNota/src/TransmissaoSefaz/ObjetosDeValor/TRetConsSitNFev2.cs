using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retConsSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    public partial class TRetConsSitNFev2
    {
        public int tpAmb { get; set; }

        public string verAplic { get; set; }

        public string cStat { get; set; }

        public string xMotivo { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime dhRecbto
        {
            get
            {
                if(protNFe == null || protNFe.infProt == null)
                    return DateTime.Now;

                return protNFe.infProt.dhRecbto;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public String dhRecbtoFuso { 
            get {
                if (protNFe == null || protNFe.infProt == null)
                    return string.Empty;

                return protNFe.infProt.dhRecbtoFuso;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string nProt {
            get
            {
                if (protNFe == null || protNFe.infProt == null)
                    return null;

                return protNFe.infProt.nProt;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string digVal
        {
            get
            {
                if (protNFe == null || protNFe.infProt == null)
                    return null;
                return protNFe.infProt.digVal;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int cUF { get; set; }


        [System.Xml.Serialization.XmlElement("cUF")]
        public string cUFString
        {
            get
            {
                return cUF.ToString();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    cUF = int.Parse(value);
                }
            }
        }


        public string chNFe { get; set; }



        public TProtNFe protNFe { get; set; }

        [System.Xml.Serialization.XmlElement("procEventoNFe")]
        public TProcEvento[] procEventoNFe { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao { get; set; }
    }
}
