using System;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TVeiculoReboquev2
    {
        public TVeiculoReboquev2()
        {

        }

        public TVeiculoReboquev2(TVeiculoReboque1v2 veiculoReboque1V2)
        {
            placa = veiculoReboque1V2.placa;
            UF = veiculoReboque1V2.UF;
            RNTC = veiculoReboque1V2.RNTC;
        }

        public TVeiculoReboquev2(TVeiculoReboque2v2 veiculoReboque2V2)
        {
            placa = veiculoReboque2V2.placa;
            UF = veiculoReboque2V2.UF;
            RNTC = veiculoReboque2V2.RNTC;
        }

        private string placaField;

        private string ufField;

        private string rNTCField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 1, DataType="token")]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 2, DataType="token")]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 3, DataType="token")]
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

        public bool PlacaValida()
        {
            return Regex.IsMatch(placa, "[a-zA-Z]{3}[0-9]{4}");
        }
    }
}
