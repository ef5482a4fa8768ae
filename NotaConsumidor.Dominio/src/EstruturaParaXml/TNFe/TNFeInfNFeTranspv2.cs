using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    // Esta fonte de código foi gerada automaticamente por xsd, Versão=2.0.50727.42.

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTranspv2 
    {

        private string vagaoField;

        private string balsaField;

        [XmlElement(Order = 1)]
        public int modFrete { get; set; }

        [XmlElement(Order = 2)]
        public TNFeInfNFeTranspTransportav2 transporta { get; set; }

        [XmlElement(Order = 3)]
        public TNFeInfNFeTranspRetTranspv2 retTransp { get; set; }

        [XmlElement(Order = 4)]
        public TVeiculov2 veicTransp { get; set; }

        private TVeiculoReboque1v2 veicTranspReboque1Field;

        private TVeiculoReboque2v2 veicTranspReboque2Field;
        private System.Collections.Generic.List<TVeiculoReboquev2> reboqueField;

        [XmlIgnore]
        public TVeiculoReboque1v2 veicTranspReboque1
        {
            get { return veicTranspReboque1Field; }
            set
            {
                veicTranspReboque1Field = value;
                if (value != null)
                {
                    todosReboques.Add(new TVeiculoReboquev2(value));
                }
            }
        }

        [XmlIgnore]
        public TVeiculoReboque2v2 veicTranspReboque2
        {
            get
            {
                return veicTranspReboque2Field;
            }
            set
            {
                veicTranspReboque2Field = value;
                if (value != null)
                {
                    todosReboques.Add(new TVeiculoReboquev2(value));
                }
            }
        }

        [XmlIgnore]
        public List<TVeiculoReboquev2> reboque { 
            get { return reboqueField; }
            set
            {
                reboqueField = value;
                if (value != null) todosReboques.AddRange(value);
            }
        }

        private System.Collections.Generic.List<TVeiculoReboquev2> todosReboques = new System.Collections.Generic.List<TVeiculoReboquev2>();

        [System.Xml.Serialization.XmlElementAttribute("reboque", Order = 5)]
        public System.Collections.Generic.List<TVeiculoReboquev2> reboques
        {
            get
            {
                return todosReboques;
            }

            set { todosReboques = value; }
        }


        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string vagao
        {
            get
            {
                return this.vagaoField;
            }
            set
            {
                this.vagaoField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string balsa
        {
            get
            {
                return balsaField;
            }
            set
            {
                balsaField = value == null ? null : value.Trim();
            }
        }

        [XmlElement("vol", Order = 8)]
        public List<TNFeInfNFeTranspVolv2> vol { get; set; }
    }
}
