namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using Belririx.Core._4._0.Extensions;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeDetv2 {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TNFeInfNFeDetProdv2 prod {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TNFeInfNFeDetImpostov2 imposto {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcms51 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcms60 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcms70 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcms90 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsPart { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsST { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN101 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN102 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN201 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN202 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN500 { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Int64? NumSeqIcmsSN900 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TNFeInfNFeDetImpostoDevolv2 impostoDevol {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string infAdProd {
            get {
                return (this.infAdProdField);
            }
            set {
                this.infAdProdField = value == null ? null : value.Trim();
            }
        }
        private string infAdProdField;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool infAdProdSpecified {
            get { return infAdProdField != null; }
            set { }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int nItem {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.Collections.Generic.List<TNFeInfNFeDetObsDanfev2> ObservacoesDoItemNoDanfe
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal? AliquotaTributos {     // Adicional para informar a alíquota que encapsula os impostos
            get {
                if (imposto != null && prod != null && prod.vProd > 0)                    
                    return (imposto.vTotTrib / prod.vProd * 100).EmDinheiro(2);
                return null;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeEmitv2 {

        private long cnpjField;

        private string xNomeField;

        private string xFantField;

        private TEndEmiv2 enderEmitField;

        private string ieField;

        private string iESTField;

        private string imField;

        private string cNAEField;

        private System.Nullable<int> cRTField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long CNPJ {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order=1)]
        public string CNPJString
        {
            get { return cnpjField.FormataCnpjParaXml(); }
            set { cnpjField = Int64.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNPJStringSpecified
        {
            get { return new Belririx.Core.Dominio.Servicos.Validacao.ValidadorCpfCnpj().ValidaCnpj(cnpjField); }
            set { }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long CPF {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CPF", Order=2)]
        public string CPFString
        {
            get { return cnpjField.ToString().PadLeft(11, '0'); }
            set { cnpjField = Int64.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPFStringSpecified
        {
            get { return new Belririx.Core.Dominio.Servicos.Validacao.ValidadorCpfCnpj().ValidaCpf(cnpjField); }
            set { }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("xNome", Order=3)]
        public string xNomeXml
        {
            get { return Varejo.Core.Extensions.StringExtensions.RemoverInvalidos(xNomeField); }
            set { xNomeField = value == null ? null : value.Trim(); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string xFant {
            get {
                return this.xFantField;
            }
            set {
                this.xFantField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("xFant", Order=4)]
        public string xFantXml
        {
            get { return Varejo.Core.Extensions.StringExtensions.RemoverInvalidos(xFantField); }
            set { xFantField = value == null ? null : value.Trim(); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xFantSpecified {
            get { return this.xFant != null; }
            set { }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public TEndEmiv2 enderEmit {
            get {
                return this.enderEmitField;
            }
            set {
                this.enderEmitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("IE", Order=6)]
        public string IEXml
        {
            get { return Varejo.Core.Extensions.StringExtensions.RemoverInvalidos(ieField); }
            set { ieField = value == null ? null : value.Trim(); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string IEST {
            get {
                return this.iESTField;
            }
            set {
                this.iESTField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IESTSpecified {
            get {
                return this.iESTField != null;
            }
            set {
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string IM {
            get {
                return this.imField;
            }
            set {
                this.imField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IMSpecified {
            get {
                return this.imField != null;
            }
            set {
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string CNAE {
            get {
                return this.cNAEField;
            }
            set {
                this.cNAEField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNAESpecified {
            get {
                return this.cNAEField != null;
            }
            set {
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public System.Nullable<int> CRT {
            get {
                return this.cRTField;
            }
            set {
                this.cRTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CRTSpecified {
            get {
                return this.cRTField.HasValue;
            }
            set {
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeExportav2 {
        
        private string uFEmbarqField;
        
        private string xLocEmbarqField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UFSaidaPais { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string xLocExporta { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string xLocDespacho { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeIdeNFrefRefECFv2 {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string mod { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int nECF { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int nCOO { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeIdeNFrefRefNFPv2 {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int cUF { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int AAMM { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("AAMM", Order = 2)]
        public string AAMMString {
            get { return AAMM.ToString().PadLeft(4, '0'); }
            set { AAMM = Int32.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Nullable<Int64> CNPJ { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order = 3)]
        public string CNPJString { 
            get { return CNPJ != null ? CNPJ.ToString().PadLeft(14, '0') : null; }
            set { CNPJ = Int64.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Nullable<Int64> CPF { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("CPF", Order = 4)]
        public string CPFString { 
            get { return CPF != null ? CPF.ToString().PadLeft(11, '0') : null; }
            set { CPF = Int64.Parse(value); }
        }
        
        private string ieField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string IE {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int mod { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("mod", Order = 6)]
        public string modString {
            get { return mod.ToString().PadLeft(2, '0'); }
            set { mod = Int32.Parse(value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int serie { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int nNF { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPFStringSpecified
        {
            get { return CPF.HasValue; }
            set { }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNPJStringSpecified
        {
            get { return CNPJ.HasValue; }
            set { }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeIdeNFrefRefNFv2 {

        public TNFeInfNFeIdeNFrefRefNFv2() {
            mod = 1;
        }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int cUF {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int AAMM { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("AAMM", Order=2)]
        public string AAMMString
        {
            get { return AAMM.ToString().PadLeft(4, '0'); }
            set { AAMM = Int32.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElement(DataType="long")]
        public long CNPJ {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CNPJ", Order=3)]
        public string CNPJString
        {
            get { return CNPJ.ToString().PadLeft(14, '0'); }
            set { CNPJ = Int64.Parse(value); }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElement(DataType="int")]
        public int mod {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("mod", Order = 4)]
        public string modString
        {
            get { return mod.ToString().PadLeft(2, '0'); }
            set { mod = Int32.Parse(value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int serie {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int nNF {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeIdeNFrefv2 {

        private string refNFeField;

        private string refCTeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string refNFe
        {
            get { return this.refNFeField; }
            set { this.refNFeField = value == null ? null : value.Trim(); }
        }

        [System.Xml.Serialization.XmlElementAttribute("refNF", Order=2)]
        public TNFeInfNFeIdeNFrefRefNFv2 refNF { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("refNFP", Order=3)]
        public TNFeInfNFeIdeNFrefRefNFPv2 refNFP { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string refCTe
        {
            get { return this.refCTeField; }
            set { this.refCTeField = value == null ? null : value.Trim(); }
        }

        [System.Xml.Serialization.XmlElementAttribute("refECF", Order=5)]
        public TNFeInfNFeIdeNFrefRefECFv2 refECF { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeIdev2 {
        private const int TAMANHO_CAMPO_VERPROC = 20;

        private string natOpField;
        private string verProcField;
        private System.Collections.Generic.List<TNFeInfNFeIdeNFrefv2> nfeRef;

        private string _dhEmiFuso;
        private string _dhSaiEntFuso;
        private string _dhContFuso;

        public TNFeInfNFeIdev2() {
            mod = 55;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int cUF {
            get;
            set;
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int cNF {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("cNF", Order=2)]
        public string cNFString
        {
            get { return cNF.ToString("00000000"); }
            set{ cNF = System.Convert.ToInt32(value);}
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string natOp {
            get {
                return this.natOpField;
            }
            set {
                this.natOpField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public int mod { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int serie {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int nNF {
            get;
            set;
        }

        [XmlIgnoreAttribute()]
        public System.DateTime dhEmi
        {
            get
            {
                DateTimeOffset dataHora;
                bool conversaoSucesso = DateTimeOffset.TryParseExact(_dhEmiFuso,
                                                                      new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                                      System.Globalization.CultureInfo.InvariantCulture,
                                                                      System.Globalization.DateTimeStyles.None,
                                                                      out dataHora);
                if (conversaoSucesso)
                    return dataHora.DateTime;

                throw new FormatoDeDataHoraInvalidaException(_dhEmiFuso, "dhEmiFuso");
            }
            set
            {
                _dhEmiFuso = value.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dhEmi", Order = 7)]
        public string dhEmiFuso
        {
            get {
                if (_dhEmiFuso.HasValue())
                {
                    DateTimeOffset dataHora;
                    bool conversaoSucesso = DateTimeOffset.TryParseExact(_dhEmiFuso,
                                                                         new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                                         System.Globalization.CultureInfo.InvariantCulture,
                                                                         System.Globalization.DateTimeStyles.None,
                                                                         out dataHora);
                    if (conversaoSucesso)
                        return dataHora.ToString("yyyy-MM-ddTHH:mm:sszzz");

                    throw new FormatoDeDataHoraInvalidaException(_dhEmiFuso, "dhContFuso");
                }
                return null;
            }
            set { _dhEmiFuso = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("dhSaiEnt", Order = 8)]
        public string dhSaiEntFuso {
            get
            {
                if (_dhSaiEntFuso.HasValue())
                {
                    DateTimeOffset dataHora;
                    bool conversaoSucesso = DateTimeOffset.TryParseExact(_dhSaiEntFuso,
                                                                         new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                                         System.Globalization.CultureInfo.InvariantCulture,
                                                                         System.Globalization.DateTimeStyles.None,
                                                                         out dataHora);
                    if (conversaoSucesso)
                        return dataHora.ToString("yyyy-MM-ddTHH:mm:sszzz");

                    throw new FormatoDeDataHoraInvalidaException(_dhSaiEntFuso, "dhContFuso");
                }
                return null;
            }
            set { _dhSaiEntFuso = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool dhSaiEntFusoSpecified
        {
            get { return dhSaiEntFuso.HasValue(); }
            set { }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public int tpNF { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int idDest
        {
            get { return (int)ConfiguracaoIdentificadorDestino.OperacaoInterna.ValorInteiro; }
            set { }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int cMunFG {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int tpImp {
            get { return 4; }
            set { }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int tpEmis {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public Nullable<int> cDV {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public int tpAmb {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int finNFe {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public Nullable<int> indFinal {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indFinalSpecified
        {
            get { return indFinal.HasValue; }
            set { }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public Nullable<int> indPres {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indPresSpecified {
            get { return indPres.HasValue; }
            set { }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public int procEmi {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string verProc {
            get {
                return verProcField;
            }
            set {
                verProcField = value == null ? null : value.Trim().SafeSubstring(0, TAMANHO_CAMPO_VERPROC);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Nullable<System.DateTime> dhCont
        {
            get
            {
                if (!_dhContFuso.HasValue())
                    return null;

                DateTimeOffset dataHora;
                bool conversaoSucesso = DateTimeOffset.TryParseExact(_dhContFuso,
                                                                      new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                                      System.Globalization.CultureInfo.InvariantCulture,
                                                                      System.Globalization.DateTimeStyles.None,
                                                                      out dataHora);
                if (conversaoSucesso)
                    return dataHora.DateTime;

                throw new FormatoDeDataHoraInvalidaException(_dhContFuso, "dhContFuso");
            }
            set
            {
                _dhContFuso = value != null ? value.Value.ToString("yyyy-MM-ddTHH:mm:sszzz") : null;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "dhCont", Order = 21)]
        public string dhContFuso
        {
            get
            {
                if (_dhContFuso.HasValue())
                {
                    DateTimeOffset dataHora;
                    bool conversaoSucesso = DateTimeOffset.TryParseExact(_dhContFuso,
                                                                         new[] { "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                                                                         System.Globalization.CultureInfo.InvariantCulture,
                                                                         System.Globalization.DateTimeStyles.None,
                                                                         out dataHora);
                    if (conversaoSucesso)
                        return dataHora.ToString("yyyy-MM-ddTHH:mm:sszzz");

                    throw new FormatoDeDataHoraInvalidaException(_dhContFuso, "dhContFuso");
                }
                return null;
            }
            set
            {
                _dhContFuso = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dhContFusoSpecified
        {
            get { return !string.IsNullOrEmpty(dhContFuso); }
            set { }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string xJust {
            get; set;
        }

        [XmlIgnoreAttribute()]
        public bool xJustSpecified
        {
            get { return !string.IsNullOrEmpty(xJust); }
            set { }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NFref", Order=23)]
        public System.Collections.Generic.List<TNFeInfNFeIdeNFrefv2> NFrefv3
        {
            get {
                return this.nfeRef;
            }
            set {
                this.nfeRef = value;
            }
        }

        internal void AtualizarDataEntradaSaida(System.Nullable<System.DateTime> dataHora)
        {
            _dhSaiEntFuso = (string.IsNullOrEmpty(_dhSaiEntFuso) && dataHora.HasValue) ? dataHora.Value.ToString("yyyy-MM-ddTHH:mm:sszzz") : _dhSaiEntFuso;
        }

        internal void AtualizarDataEntradaSaidaFuso(System.Nullable<System.DateTime> dataHora)
        {
            _dhSaiEntFuso = dataHora.HasValue ? dataHora.Value.ToString("yyyy-MM-ddTHH:mm:sszzz") : null;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeInfAdicObsContv2 {
        
        private long num_seq_inf_adic_contrb;
        private long num_seq_nfe;

        private string xCampoField;
        
        private string xTextoField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string xCampo {
            get {
                return this.xCampoField;
            }
            set {
                this.xCampoField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string xTexto {
            get {
                return this.xTextoField;
            }
            set {
                this.xTextoField = value == null ? null : value.Trim();
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeInfAdicObsDanfev2 {
        
        private string xCampoDanfeField;
        
        private string xTextoDanfeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string xCampoDanfe {
            get {
                return this.xCampoDanfeField;
            }
            set {
                this.xCampoDanfeField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string xTextoDanfe {
            get {
                return this.xTextoDanfeField;
            }
            set {
                this.xTextoDanfeField = value == null ? null : value.Trim();
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeInfAdicObsFiscov2 {
        
        private string xCampoField;
        
        private string xTextoField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string xCampo {
            get {
                return this.xCampoField;
            }
            set {
                this.xCampoField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string xTexto {
            get {
                return this.xTextoField;
            }
            set {
                this.xTextoField = value == null ? null : value.Trim();
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public partial class TNFeInfNFeInfAdicProcRefv2 {
        
        private long num_seq_proces_refer;
        private long num_seq_nfe;

        private string nProcField;
        
        private int indProcField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nProc {
            get {
                return this.nProcField;
            }
            set {
                this.nProcField = value == null ? null : value.Trim();
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int indProc {
            get {
                return this.indProcField;
            }
            set {
                this.indProcField = value;
            }
        }
    }
}
