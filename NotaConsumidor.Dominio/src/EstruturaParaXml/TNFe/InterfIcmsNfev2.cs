namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class InterfIcmsNfev2 : IInterfIcmsNfev2 {
        private string ufField;
        [System.Xml.Serialization.XmlIgnore]
        public long NumSeqItemNfe { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public int orig { get; set; }

        [XmlIgnore]
        public int? CST { get; set; }

        [XmlElement("CST", Order = 2)]
        public string CSTString { 
            get { return CST == null ? "" : CST.ToString().PadLeft(2, '0'); } 
            set { CST = int.Parse(value); }
        }

        [XmlIgnore]
        public bool CSTStringSpecified {
            get { return CST.HasValue; }
            set { }
        }
        
        [System.Xml.Serialization.XmlElement(Order=3)]
        public int? CSOSN { get; set; }

        [XmlIgnore]
        public bool CSOSNSpecified {
            get { return CSOSN.HasValue; }
            set { }
        }

        [System.Xml.Serialization.XmlElement(Order=4)]
        public int? modBC { get; set; }

        [XmlIgnore]
        public bool modBCSpecified {
            get { return modBC.HasValue; }
            set { }
        }

        [XmlIgnore]
        public decimal? pRedBC { get; set; }

        [XmlIgnore]
        public bool pRedBCStringSpecified {
            get { return pRedBC.HasValue; }
            set { }
        }

        [XmlElement("pRedBC", Order = 5)]
        public string pRedBCString { 
            get { return pRedBC == null ? null : pRedBC.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }  
            set { pRedBC = value == null ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

      
        [XmlIgnore]
        public decimal? vBC { get; set; }

        [XmlIgnore]
        public bool vBCStringSpecified {
            get { return this.vBC != null; }
            set {}
        }

        [XmlElement("vBC", Order = 6)]
        public string vBCString {
            get { return vBC == null || vBC.Value == 0 ? "0" : vBC.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }  
            set { vBC = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); } 
        }

        [XmlIgnore]
        public decimal? pICMS { get; set; }

        [XmlIgnore]
        public bool pICMSStringSpecified {
            get { return this.pICMS != null; }  
            set {}
        }

        [XmlElement("pICMS", Order = 7)]
        public string pICMSString {
            get { return pICMS == null || pICMS.Value == 0 ? "0" : pICMS.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pICMS = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMSOp { get; set; }

        [XmlIgnore]
        public bool vICMSOpStringSpecified {
            get { return this.vICMSOp != null; }
            set {}
        }

        [XmlElement("vICMSOp", Order = 8)]
        public string vICMSOpString {
            get { return vICMSOp == null ? null : vICMSOp.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSOp = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? pDif { get; set; }

        [XmlIgnore]
        public bool pDifStringSpecified {
            get { return this.pDif != null; }
            set {}
        }
        [XmlElement("pDif", Order = 9)]
        public string pDifString {
            get { return pDif == null ? null : pDif.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pDif = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMSDif { get; set; }

        [XmlIgnore]
        public bool vICMSDifStringSpecified {
            get { return this.vICMSDif != null; }
            set {}
        }
        [XmlElement("vICMSDif", Order = 10)]
        public string vICMSDifString {
            get { return vICMSDif == null ? null : vICMSDif.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSDif = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMS { get; set; }

        [XmlIgnore]
        public bool vICMSStringSpecified {
            get { return this.vICMS != null; }
            set { }
        }

        [XmlElement("vICMS", Order = 11)]
        public string vICMSString {
            get { return vICMS == null || vICMS.Value == 0 ? "0" : vICMS.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMS = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); } 
        }

        [XmlIgnore]
        public decimal? vBCFCP { get; set; }
        [XmlElement("vBCFCP", Order = 12)]
        public string vBCFCPString { 
            get { return vBCFCP == null || vBCFCP.Value == 0 ? "0" : vBCFCP.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vBCFCP = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public bool vBCFCPStringSpecified {
            get { return this.vBCFCP != null; }
            set {}
        }

        [XmlIgnore]
        public decimal? pFCP { get; set; }

        [XmlElement("pFCP", Order = 13)]
        public string pFCPString {
            get { return pFCP == null ? string.Empty : pFCP.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pFCP = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public bool pFCPStringSpecified {
            get { return this.pFCP != null; }
            set {}
        }

        [XmlIgnore]
        public decimal? vFCP { get; set; }

        [XmlElement("vFCP", Order = 14)]
        public string vFCPString { 
            get { return vFCP == null || vFCP.Value == 0 ? "0" : vFCP.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vFCP = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public bool vFCPStringSpecified {
            get { return this.vFCP != null; }
            set {}
        }

        [System.Xml.Serialization.XmlElement(Order=15)]
        public int? modBCST { get; set; }

        [XmlIgnore]
        public bool modBCSTSpecified {
            get { return modBCST.HasValue; }
            set { }
        }

        [XmlIgnore]
        public decimal? pMVAST { get; set; }

        [XmlIgnore]
        public bool pMVASTStringSpecified {
            get { return pMVAST.HasValue; }
            set { }
        }

        [XmlElement("pMVAST", Order = 16)]
        public string pMVASTString { 
            get { return pMVAST == null ? null : pMVAST.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pMVAST = value == null ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? pRedBCST { get; set; }

        [XmlIgnore]
        public bool pRedBCSTStringSpecified {
            get { return pRedBCST.HasValue; }
            set { }
        }

        [XmlElement("pRedBCST", Order = 17)]
        public string pRedBCSTString { 
            get { return pRedBCST == null ? null : pRedBCST.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pRedBCST = value == null ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vBCST { get; set; }

        [XmlIgnore]
        public bool vBCSTStringSpecified {
            get { return this.vBCST != null; }
            set { }
        }

        [XmlElement("vBCST", Order = 18)]
        public string vBCSTString {
            get { return vBCST == null || vBCST.Value == 0 ? "0" : vBCST.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }  
            set { vBCST = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); } 
        }

        [XmlIgnore]
        public decimal? vBCSTRet { get; set; }

        [XmlIgnore]
        public bool vBCSTRetStringSpecified {
            get { return this.vBCSTRet != null; }
            set { }
        }

        [XmlElement("vBCSTRet", Order = 19)]
        public string vBCSTRetString {
            get { return vBCSTRet == null || vBCSTRet.Value == 0 ? "0" : vBCSTRet.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }  
            set { vBCSTRet = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? pICMSST { get; set; }

        [XmlIgnore]
        public bool pICMSSTStringSpecified {
            get { return this.pICMSST != null; }  
            set {}
        }

        [XmlElement("pICMSST", Order = 20)]
        public string pICMSSTString
        {
            get { return pICMSST == null || pICMSST.Value == 0 ? "0" : pICMSST.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pICMSST = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMSST { get; set; }

        [XmlIgnore]
        public bool vICMSSTStringSpecified {
            get { return this.vICMSST != null; }
            set { }
        }

        [XmlElement("vICMSST", Order = 21)]
        public string vICMSSTString
        {
            get { return vICMSST == null || vICMSST.Value == 0 ? "0" : vICMSST.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSST = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMSDeson { get; set; }

        [XmlElement("vICMSDeson", Order = 22)]
        public string vICMSDesonString { 
            get { return vICMSDeson == null ? null : vICMSDeson.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSDeson = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public bool vICMSDesonStringSpecified {
            get { return this.vICMSDeson != null; }
            set { }
        }

        [XmlElement(Order = 23)]
        public int? motDesICMS { get; set; }

        [XmlIgnore]
        public bool motDesICMSSpecified {
            get { return motDesICMS.HasValue; }
            set { }
        }

        [XmlIgnore]
        public decimal? pST { get; set; }

        [XmlElement("pST", Order = 24)]
        public string pSTString { 
            get { return pST == null ? string.Empty : pST.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pST = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public bool pSTStringSpecified {
            get { return this.pST != null; }
            set { }
        }

        [XmlIgnore]
        public decimal? vICMSSTRet { get; set; }
        [XmlIgnore]
        public bool vICMSSTRetStringSpecified {
            get { return this.vICMSSTRet != null; }
            set { }
        }

        [XmlElement("vICMSSTRet", Order = 25)]
        public string vICMSSTRetString {
            get { return vICMSSTRet == null || vICMSSTRet.Value == 0 ? "0" : vICMSSTRet.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSSTRet = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vBCSTDest { get; set; }
        [XmlIgnore]
        public bool vBCSTDestStringSpecified {
            get { return this.vBCSTDest != null; }
            set { }
        }

        [XmlElement("vBCSTDest", Order = 26)]
        public string vBCSTDestString
        {
            get { return vBCSTDest == null || vBCSTDest.Value == 0 ? "0" : vBCSTDest.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vBCSTDest = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vICMSSTDest { get; set; }

        [XmlIgnore]
        public bool vICMSSTDestStringSpecified {
            get { return this.vICMSSTDest != null; }
            set { }
            }

        [XmlElement("vICMSSTDest", Order = 27)]
        public string vICMSSTDestString {
            get { return vICMSSTDest == null || vICMSSTDest.Value == 0 ? "0" : vICMSSTDest.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vICMSSTDest = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? pCredSN { get; set; }

        [XmlIgnore]
        public bool pCredSNStringSpecified {
            get { return pCredSN.HasValue; }
            set { }
        }

        [XmlElement("pCredSN", Order = 28)]
        public string pCredSNString { 
            get { return pCredSN == null ? null : pCredSN.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pCredSN = value == null ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [XmlIgnore]
        public decimal? vCredICMSSN { get; set; }

        [XmlIgnore]
        public bool vCredICMSSNStringSpecified {
            get { return this.vCredICMSSN != null; }
            set { }
        }

        [XmlElement("vCredICMSSN", Order = 29)]
        public string vCredICMSSNString
        {
            get { return vCredICMSSN == null || vCredICMSSN.Value == 0 ? "0" : vCredICMSSN.Value.ToString("############0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { vCredICMSSN = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        
        [XmlIgnore]
        public decimal? pBCOp { get; set; }

        [XmlIgnore]
        public bool pBCOpStringSpecified {
            get { return this.pBCOp != null; }
            set { }
        }

        [XmlElement("pBCOp", Order = 30)]
        public string pBCOpString { 
            get { return pBCOp == null ? null : pBCOp.Value.ToString("##0.00##", System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
            set { pBCOp = value == null ? (decimal?)null : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string UFST {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value == null ? null : value.Trim();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UFSTSpecified {
            get {
                return this.ufField != null;
            }
            set {
            }
        }
    }
}    
