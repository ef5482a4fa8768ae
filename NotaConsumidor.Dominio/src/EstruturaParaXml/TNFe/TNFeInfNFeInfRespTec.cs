/*
 * Maps the responsible-party group to XML elements for XmlSerializer. The CNPJ is stored as a
 * long, and a string form is what gets serialized.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeInfRespTec 
    {
        /// <remarks/>
        [XmlElement("CNPJ", DataType="token", Order=1)]
        public string CNPJString
        {
            // Pads to 14 digits to restore leading zeros the long cannot hold, so 1234567000189
            // becomes "01234567000189".
            get { return this.CNPJ.ToString().PadLeft(14, '0'); }
            // Null or empty input stores 0, which the getter writes as fourteen zeros. Non-numeric
            // text makes long.Parse throw.
            set { this.CNPJ = !string.IsNullOrEmpty(value) ? long.Parse(value) : 0; }
        }

        /// <remarks/>
        [XmlIgnore]
        [DataObjectField(false, false, true, 14)]
        public long CNPJ { get; set; }

        [XmlElement("xContato", DataType="token", Order=2)]
        [DataObjectField(false, false, true, 60)]
        public string xContato { get; set; }

        [XmlElement("email", DataType="token", Order=3)]
        [DataObjectField(false, false, true, 60)]
        public string email { get; set; }

        [XmlElement("fone", DataType="token", Order=4)]
        [DataObjectField(false, false, true, 14)]
        public string fone { get; set; }
    }
}
