using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Belririx.Core.Constante;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [DesignerCategory("code")]
    [Serializable]
    public class TNFeInfNFeTranspVolv2 
    {
        private long num_seq_volume;

        private long num_seq_nfe;

        [XmlElement(Order = 1, DataType = "long")]
        public long? qVol { get; set; }

        [XmlIgnore]
        public bool qVolSpecified
        {
            get
            {
                return qVol.HasValue;
            }

            set
            {
            }
        }

        private string espField;

        private string marcaField;

        private string nVolField;

        private List<TNFeInfNFeTranspVolLacresv2> lacresField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string esp
        {
            get
            {
                return espField;
            }
            set
            {
                espField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string marca
        {
            get
            {
                return marcaField;
            }
            set
            {
                marcaField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string nVol
        {
            get
            {
                return nVolField;
            }
            set
            {
                nVolField = value == null ? null : value.Trim();
            }
        }

        [XmlIgnore]
        public decimal? pesoL { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("pesoL", Order = 5)]
        public string pesoLString
        {
            get
            {

                if (pesoL.HasValue)
                {
                    return pesoL == 0 && pesoL.HasValue
                        ? "0"
                        : pesoL.Value.ToString("###########0.000", Constantes.CultureEnUS.NumberFormat);
                }

                return null;
            }
            set
            {
                pesoL = value != null ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null;
            }
        }

        [XmlIgnore]
        public bool pesoLStringSpecified
        {
            get
            {
                return pesoL.HasValue;
            }

            set
            {
            }
        }

        [XmlIgnore]
        public decimal? pesoB { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("pesoB", Order = 6)]
        public string pesoBString
        {
            get
            {

                if (pesoB.HasValue)
                {
                    return pesoB == 0 && pesoB.HasValue ? "0" : pesoB.Value.ToString("###########0.000", Constantes.CultureEnUS.NumberFormat);
                }

                return null;
            }
            set
            {
                pesoB = value != null ? decimal.Parse(value, Constantes.CultureEnUS.NumberFormat) : (decimal?)null;
            }
        }

        [XmlIgnore]
        public bool pesoBStringSpecified
        {
            get
            {
                return pesoB.HasValue;
            }

            set
            {
            }
        }

        [XmlElement("lacres", Order = 7)]
        public List<TNFeInfNFeTranspVolLacresv2> lacres
        {
            get
            {
                return lacresField;
            }
            set
            {
                lacresField = value;
            }
        }
    }
}
