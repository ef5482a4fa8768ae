using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Xml.Serialization;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TRetEventoInfEvento
    {
        private DateTime? _dhRegEvento;

        public int tpAmb { get; set; }

        public string verAplic { get; set; }

        public int cOrgao { get; set; }

        public string cStat { get; set; }

        public string xMotivo { get; set; }

        public string chNFe { get; set; }

        public string tpEvento { get; set; }

        public string xEvento { get; set; }

        public string nSeqEvento { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public virtual long? CNPJDest { get; set; }

        [System.Xml.Serialization.XmlElement("CNPJDest")]
        public virtual string CNPJDestString
        {
            get
            {
                if (CNPJDest == null)
                    return null;
                return CNPJDest.Value.ToString().PadLeft(14, '0');
            }
            set
            {
                CNPJDest = (value != null && !value.Equals(""))
                               ? (long?)long.Parse(value)
                               : null;
            }
        }

        public virtual bool CNPJStringSpecified
        {
            get { return CNPJDest != null; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual long? CPFDest { get; set; }

        [System.Xml.Serialization.XmlElement("CPFDest")]
        public virtual string CPFDestString
        {
            get
            {
                if (CPFDest == null)
                    return null;
                return CPFDest.Value.ToString().PadLeft(11, '0');
            }
            set
            {
                CPFDest = (value != null && !value.Equals(""))
                              ? (long?)long.Parse(value)
                              : null;
            }
        }

        public virtual bool CPFStringSpecified
        {
            get { return CPFDest != null; }
        }

        [System.ComponentModel.DataObjectField(false, false, true, 60)]
        public string emailDest { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DataObjectField(false, false, true)]
        public DateTime? dhRegEvento
        {
            get
            {
                return _dhRegEvento;
            }
            set
            {
                _dhRegEvento = value;
                _dhRegEventoFusoDateTimeEventosSefaz = value != null ? value.Value.ToString("yyyy-MM-ddTHH:mm:sszzz") : null;
            }
        }
        private string _dhRegEventoFusoDateTimeEventosSefaz;
        [System.Xml.Serialization.XmlElement("dhRegEvento")]
        public string dhRegEventoFusoDateTimeEventosSefaz
        {
            get { return _dhRegEventoFusoDateTimeEventosSefaz; }
            set
            {
                _dhRegEventoFusoDateTimeEventosSefaz = value;
                _dhRegEvento = DateTimeOffset.ParseExact(value, "yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture).DateTime;
            }
        }

        [System.ComponentModel.DataObjectField(false, false, true, 15)]
        public string nProt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Id { get; set; }
    }
}
