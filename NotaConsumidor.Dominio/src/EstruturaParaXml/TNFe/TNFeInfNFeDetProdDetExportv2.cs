/*
 * Maps the export detail element: an optional nDraw, emitted only when it has a value, followed by
 * the nested exportInd block.
 */
#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdDetExportv2
    {
        [XmlElement(Order=1)]
        public long? nDraw { get; set; }

        [XmlIgnore]
        public bool nDrawSpecified
        {
            // A null nDraw makes XmlSerializer skip the element.
            get { return this.nDraw.HasValue; }
            set { }
        }

        [XmlElement(Order = 2)]
        public TNFeInfNFeDetProdDetExportExportIndv2 exportInd { get; set; }
    }
}
