#pragma warning disable 1591

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Belririx.Core.Constante;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdDIAdiv2 {

        private long num_seq_adicao;

        private long num_seq_di;

        private int nAdicaoField;

        private int nSeqAdicField;

        private string cFabricanteField;

        private decimal? vDescDIField;

        /// <remarks/>
        [XmlElement(Order=1)]
        public int nAdicao
        {
            get { return this.nAdicaoField; }
            set { this.nAdicaoField = value; }
        }

        /// <remarks/>
        [XmlElement(Order=2)]
        public int nSeqAdic
        {
            get { return this.nSeqAdicField; }
            set { this.nSeqAdicField = value; }
        }

        /// <remarks/>
        [XmlElement(Order=3)]
        public string cFabricante
        {
            get { return this.cFabricanteField; }
            set { this.cFabricanteField = value == null ? null : value.Trim(); }
        }

        [XmlIgnore]
        public decimal? vDescDI
        {
            get
            {
                if (this.vDescDIField.HasValue && this.vDescDIField.Value != 0)
                    return this.vDescDIField;
                return null;
            }
            set { this.vDescDIField = value; }
        }

        [XmlIgnore]
        public bool vDescDIStringSpecified
        {
            get { return this.vDescDIField.HasValue; }
            set { }
        }

        [XmlElement("vDescDI", Order=4)]
        public string vDescDIString
        {
            get { 
                if (this.vDescDIField.HasValue) 
                    return this.vDescDIField.Value.ToString("############0.00", Constantes.CultureEnUS.NumberFormat);
                else
                    return null;
            }
            set 
            { 
                if (value == null)
                    this.vDescDIField = null;
                else
                    this.vDescDIField = decimal.Parse(value, Constantes.CultureEnUS.NumberFormat); 
            }
        }

        [XmlElement(Order=5)]
        public long? nDraw { get; set; }

        [XmlIgnore]
        public bool nDrawSpecified
        {
            get { return this.nDraw.HasValue; }
            set { }
        }
    }
}
