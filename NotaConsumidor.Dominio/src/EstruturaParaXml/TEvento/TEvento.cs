using System;
using NotaConsumidor.Dominio.EstruturaParaXml.Helpers;
using System.Xml.Serialization;
using Belririx.Core._4._0.Extensions;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using NotaConsumidor.Dominio.Ambiente;
using Varejo.Core.Extensions;
using NotaConsumidor.Dominio.Endereco;
using NotaConsumidor.Dominio.ObjetosDeValor;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TEvento
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = XmlHelper.NameSpace)]
    [System.Xml.Serialization.XmlRootAttribute("evento", Namespace = XmlHelper.NameSpace, IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TEvento
    {
        /// <remarks/>
        public virtual TEventoInfEvento infEvento { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("versao")]
        public virtual string VersaoLeiaute
        {
            get { return "1.00"; }
            set { }
        }

        [System.Xml.Serialization.XmlIgnore]
        public long Cnpj
        {
            get { return infEvento.CNPJ ?? default(long); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TipoAmbiente TipoAmbiente
        {
            get { return (TipoAmbiente) infEvento.tpAmb; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Estado Estado
        {
            get { return (Estado) infEvento.cOrgao; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Chave
        {
            get { return infEvento.chNFe; }
        }

        public static TEvento CriarParaCancelamento(int ambiente, ChaveNFCe chaveNFCe, string protocolo, string motivo)
        {
            return CriarParaCancelamento(ambiente, chaveNFCe, protocolo, motivo, DateTime.Now);
        }

        public static TEvento CriarParaCancelamento(int ambiente, ChaveNFCe chaveNFCe, string protocolo, string motivo, DateTime dataCancelamento)
        {
            return new TEvento
                       {
                           infEvento = new TEventoInfEvento
                                           {
                                               tpAmb = ambiente,
                                               chNFe = chaveNFCe.Chave,
                                               CNPJ = chaveNFCe.CnpjEmissor,
                                               nSeqEvento = 1,
                                               cOrgao = chaveNFCe.CodigoUF,
                                               dhEvento = dataCancelamento,
                                               tpEvento = 110111,
                                               detEvento = new TEventoInfEventoDetEvento
                                                               {
                                                                   descEvento = "Cancelamento",
                                                                   nProt = protocolo,
                                                                   xJust = motivo
                                                               }
                                           }
                       };
        }
 
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = XmlHelper.NameSpace)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TEventoInfEvento
    {

        private DateTime? _dhEvento;
        private string _dhEventoFusoDateTimeEventosSefaz;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID", AttributeName = "Id")]
        public string Id
        {
            get { return "ID" + tpEvento + chNFe + nSeqEvento.ToString().PadLeft(2, '0'); }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public int cOrgao { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int tpAmb { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public virtual long? CNPJ { get; set; }

        [XmlElement("CNPJ", Order = 3)]
        public virtual string CNPJString
        {
            get { return CNPJ == null ? null : CNPJ.Value.ToString().PadLeft(14, '0'); }
            set { CNPJ = (value == null || value.Equals("")) ? default(long?) : long.Parse(value); }
        }

        public virtual bool CNPJStringSpecified
        {
            get { return CNPJ.HasValue; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual long? CPF { get; set; }

        [XmlElement("CPF", Order = 4)]
        public virtual string CPFString
        {
            get { return CPF == null ? null : CPF.Value.ToString().PadLeft(11, '0'); }
            set { CPF = (value == null || value.Equals("")) ? default(long?) : long.Parse(value); }
        }

        public virtual bool CPFStringSpecified
        {
            get { return CPF.HasValue; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string chNFe { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? dhEvento
        {
            get { return _dhEvento; }
            set
            {
                _dhEvento = value;
                _dhEventoFusoDateTimeEventosSefaz = value.HasValue ?
                    _dhEvento.Value.ToString("yyyy-MM-ddTHH:mm:sszzz") : null;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dhEvento", Order = 6)]
        public string dhEventoFusoDateTimeEventosSefaz
        {
            get
            {
                return _dhEventoFusoDateTimeEventosSefaz;
            }
            set
            {
                _dhEventoFusoDateTimeEventosSefaz = value;
                if (value != null)
                    _dhEvento = DateTimeOffset.ParseExact(value, "yyyy-MM-ddTHH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
                else
                    _dhEvento = null;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public int tpEvento { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public int? nSeqEvento { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("verEvento", Order = 9)]
        public string VersaoDoEvento {
            get { return "1.00"; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public TEventoInfEventoDetEvento detEvento { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = XmlHelper.NameSpace)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TEventoInfEventoDetEvento
    {
        private string xCorrecaoBackField;

        private string xJustBackField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "versao")]
        public string Versao
        {
            get { return "1.00"; }
            set { }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string descEvento { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string cOrgaoAutor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte? tpAutor { get; set; }

        [XmlElement(ElementName = "tpAutor", Order = 3)]
        public string tpAutorString
        {
            get { return tpAutor == null ? null : tpAutor.Value.ToString(); }
            set { tpAutor = value == null ? default(byte?) : byte.Parse(value); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpAutorSpecified
        {
            get { return this.tpAutor.HasValue; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string verAplic { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string dhEmi { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte? tpNF { get; set; }

        [XmlElement(ElementName = "tpNF", Order = 6)]
        public string tpNFString
        {
            get { return tpNF == null ? null : tpNF.Value.ToString(); }
            set { tpNF = value == null ? default(byte?) : byte.Parse(value); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpNFSpecified
        {
            get { return this.tpNF.HasValue; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string IE { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public TEventoInfEventoDetEventoDest dest { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string xCorrecao
        {
            get
            {
                return this.xCorrecaoBackField;
            }
            set
            {
                this.xCorrecaoBackField = value.RemoverTabulacoes().RemoverQuebrasDeLinha();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string xCondUso { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xCorrecaoSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(xCorrecao);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xCondUsoSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(xCondUso);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public string nProt { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string xJust
        {
            get
            {
                return this.xJustBackField;
            }
            set
            {
                this.xJustBackField = value.RemoverTabulacoes().RemoverQuebrasDeLinha();
            }
        }

        [XmlElement("xJust", Order = 12)]
        public string xJustXml
        {
            get { return xJustBackField.RemoverInvalidos(); }
            set
            {
                this.xJustBackField = value.RemoverTabulacoes().RemoverQuebrasDeLinha();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nProtSpecified
        {
            get
            {
                return nProt.HasValue();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xJustSpecified
        {
            get
            {
                return !string.IsNullOrEmpty(this.xJust);
            }
        }
        
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = XmlHelper.NameSpace)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TEventoInfEventoDetEventoDest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string UF { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CNPJ { get; set; }

        [XmlElement(ElementName = "CNPJ", Order = 2)]
        public string CNPJString
        {
            get { return CNPJ == null ? null : CNPJ.Value.ToString().FormatarCNPJParaXml(); }
            set { CNPJ = value == null ? default(long?) : long.Parse(value); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNPJSpecified
        {
            get { return CNPJ.HasValue; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long? CPF { get; set; }

        [XmlElement(ElementName = "CPF", Order = 3)]
        public string CPFString
        {
            get { return CPF == null ? null : CPF.Value.FormataCpfParaXml(); }
            set { CPF = value == null ? default(long?) : long.Parse(value); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPFSpecified
        {
            get { return CPF.HasValue; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "idEstrangeiro", Order = 4)]
        public string IdEstrangeiro { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEstrangeiroSpecified
        {
            get { return IdEstrangeiro.HasValue(); }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IE", Order = 5)]
        public string IE { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IESpecified
        {
            get { return IE.HasValue(); }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vNF { get; set; }

        [XmlElement(ElementName = "vNF", Order = 6)]
        public string vNFString
        {
            get { return vNF.FormatarParaXml(2); }
            set { vNF = string.IsNullOrEmpty(value) ? 0 : decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vNFSpecified
        {
            get { return true; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vICMS { get; set; }

        [XmlElement(ElementName = "vICMS", Order = 7)]
        public string vICMSString
        {
            get { return vICMS.FormatarParaXml(2); }
            set { vICMS = string.IsNullOrEmpty(value) ? 0 : decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vICMSSpecified
        {
            get { return true; }
            set { }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal vST { get; set; }

        [XmlElement(ElementName = "vST", Order = 8)]
        public string vSTString
        {
            get { return vST.FormatarParaXml(2); }
            set { vST = string.IsNullOrEmpty(value) ? 0 : decimal.Parse(value, Belririx.Core.Constante.Constantes.CultureEnUS.NumberFormat); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vSTSpecified
        {
            get { return true; }
            set { }
        }

    }
}
