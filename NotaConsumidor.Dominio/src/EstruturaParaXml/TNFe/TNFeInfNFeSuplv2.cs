/*
 * Builds the supplementary element holding the QR code and the URL. Each string is wrapped in a
 * CDATA section, so characters such as & are written without escaping. On deserialization each
 * value is read back from the node's Value.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using Belririx.Core._4._0.Extensions;

    [Serializable]
    [XmlRoot("infNFeSupl", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeSuplv2
    {
        /// <remarks/>
        [XmlElement("qrCode", Order = 1)]
        public XmlNode qrCodeCData
        {
            get
            {
                // The new XmlDocument only serves as a factory for the CDATA node. The node is
                // never added to it.
                var xmlDocument = new XmlDocument();

                return xmlDocument.CreateCDataSection(this.qrCode);
            }
            set
            {
                if (value != null)
                {
                    // A null node leaves qrCode unchanged.
                    this.qrCode = value.Value;
                }
            }
        }

        /// <remarks/>
        [XmlIgnore]
        [DataObjectField(false, false, true, 640)]
        public string qrCode { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool qrCodeCDataSpecified
        {
            // qrCode is written only when the HasValue extension accepts its text.
            get { return this.qrCode.HasValue(); }
            set { }
        }

        [XmlElement("urlChave", Order = 2)]
        public XmlNode urlChaveCData
        {
            get
            {
                var xmlDocument = new XmlDocument();

                return xmlDocument.CreateCDataSection(urlChave);
            }
            set
            {
                if (value != null)
                {
                    urlChave = value.Value;
                }
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public string urlChave { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool urlChaveCDataSpecified
        {
            // urlChave is written on every serialization, whatever its value.
            get { return true; }
            set { }
        }

        public bool AlgumCampoSeraSerializado
        {
            // Because urlChaveCDataSpecified returns true, this property is true for every
            // instance.
            get { return this.qrCodeCDataSpecified || this.urlChaveCDataSpecified; }
        }
    }
}
