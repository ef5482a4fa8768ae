using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{

    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [DesignerCategory("code")]
    [Serializable]
    public class TNFeInfNFev2 
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public TNFeInfNFeIdev2 ide { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public TNFeInfNFeEmitv2 emit { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public TNFeInfNFeAvulsav2 avulsa { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public TNFeInfNFeDestv2 dest { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public TLocalRetiradav2 retirada { get; set; }


        [XmlElement(Order = 6)]
        public TLocalEntregav2 entrega { get; set; }

        [XmlElement(Order = 7, ElementName = "autXML")]
        public List<TNFeInfNFeAutXMLv2> autXML { get; set; }

        [XmlElement(Order = 8, ElementName = "det")]
        public List<TNFeInfNFeDetv2> det { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public TNFeInfNFeTotalv2 total { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public TNFeInfNFeTranspv2 transp { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public TNFeInfNFeCobrv2 cobr { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public TNFeInfNFePagGrupov2 pag { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public TNFeInfNFeInfAdicv2 infAdic { get; set; }

        [XmlElement(Order = 14)]
        public TNFeInfNFeExportav2 exporta { get; set; }

        [XmlElement(Order = 15)]
        public TNFeInfNFeComprav2 compra { get; set; }

        [XmlElement(Order = 16)]
        public TNFeInfNFeCanav2 cana { get; set; }

        [XmlElement(Order = 17)]
        public TNFeInfNFeInfRespTec infRespTec { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute]
        public string versao
        {
            get { return Dominio.PacoteXmlSchema.ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.NFe; }
            set { }
        }

        [System.Xml.Serialization.XmlAttributeAttribute]
        public string Id
        {
            get
            {
                return "NFe" + Chave;
            }
            set
            {
                this.Chave = value.Replace("NFe", string.Empty);
            }
        }


        [XmlIgnore]
        public string Chave { get; set; }
    }
}
