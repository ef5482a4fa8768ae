using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [GeneratedCode("xsd", "2.0.50727.42")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
	public class TNFeInfNFeDetImpostoICMSv2
    {
        [XmlElement("ICMS00", Order = 1)]
        public InterfIcmsNfev2 ICMS00 { get; set; }

        [XmlElement("ICMS10", Order = 2)]
        public InterfIcmsNfev2 ICMS10 { get; set; }

        [XmlElement("ICMS20", Order = 3)]
        public InterfIcmsNfev2 ICMS20 { get; set; }

        [XmlElement("ICMS30", Order = 4)]
        public InterfIcmsNfev2 ICMS30 { get; set; }

        [XmlElement("ICMS40", Order = 5)]
        public InterfIcmsNfev2 ICMS40 { get; set; }

        [XmlElement("ICMS51", Order = 6)]
        public InterfIcmsNfev2 ICMS51 { get; set; }

        [XmlElement("ICMS60", Order = 7)]
        public InterfIcmsNfev2 ICMS60 { get; set; }

        [XmlElement("ICMS70", Order = 8)]
        public InterfIcmsNfev2 ICMS70 { get; set; }

        [XmlElement("ICMS90", Order = 9)]
        public InterfIcms90Nfev2 ICMS90 { get; set; }

        [XmlElement("ICMSPart", Order = 10)]
        public InterfIcms90Nfev2 ICMSPart { get; set; }

        [XmlElement("ICMSST", Order = 11)]
        public InterfIcmsNfev2 ICMSST { get; set; }

        [XmlElement("ICMSSN101", Order = 12)]
        public InterfIcmsNfev2 ICMSSN101 { get; set; }

        [XmlElement("ICMSSN102", Order = 13)]
        public InterfIcmsNfev2 ICMSSN102 { get; set; }

        [XmlElement("ICMSSN201", Order = 14)]
        public InterfIcmsNfev2 ICMSSN201 { get; set; }

        [XmlElement("ICMSSN202", Order = 15)]
        public InterfIcmsNfev2 ICMSSN202 { get; set; }

        [XmlElement("ICMSSN500", Order = 16)]
        public InterfIcmsNfev2 ICMSSN500 { get; set; }

        [XmlElement("ICMSSN900", Order = 17)]
        public InterfIcms90Nfev2 ICMSSN900 { get; set; }

        [XmlIgnore]
        public IInterfIcmsNfev2 ICMSPreenchido
        {
            get { return ICMS00 ?? (IInterfIcmsNfev2) ICMS10 ?? ICMS20 ?? ICMS30 ?? ICMS40 ?? ICMS51 ?? ICMS60 ?? ICMS70 ?? (IInterfIcmsNfev2) ICMS90 ?? (IInterfIcmsNfev2) ICMSPart ?? ICMSST ?? ICMSSN101 ?? ICMSSN102 ?? ICMSSN201 ?? ICMSSN202 ?? ICMSSN500 ?? (IInterfIcmsNfev2) ICMSSN900; }
        }

        [XmlIgnore]
		public decimal? vICMS { get {
            return (ICMS00 == null ? 0 : ICMS00.vICMS.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.vICMS.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.vICMS.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.vICMS.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.vICMS.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.vICMS.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.vICMS.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.vICMS.GetValueOrDefault()) +
                   (ICMS90 == null ? 0 : ICMS90.vICMS.GetValueOrDefault()) +
                   (ICMSPart == null ? 0 : ICMSPart.vICMS.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.vICMS.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.vICMS.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.vICMS.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.vICMS.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.vICMS.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.vICMS.GetValueOrDefault()) +
                   (ICMSSN900 == null ? 0 : ICMSSN900.vICMS.GetValueOrDefault());
        } }

        [XmlIgnore]
		public decimal? vFCP { get {
            return (ICMS00 == null ? 0 : ICMS00.vFCP.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.vFCP.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.vFCP.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.vFCP.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.vFCP.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.vFCP.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.vFCP.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.vFCP.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.vFCP.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.vFCP.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.vFCP.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.vFCP.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.vFCP.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.vFCP.GetValueOrDefault());
        } }

        [XmlIgnore]
		public decimal? vICMSST { get {
            return (ICMS00 == null ? 0 : ICMS00.vICMSST.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.vICMSST.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.vICMSST.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.vICMSST.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.vICMSST.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.vICMSST.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.vICMSST.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.vICMSST.GetValueOrDefault()) +
                   (ICMS90 == null ? 0 : ICMS90.vICMSST.GetValueOrDefault()) +
                   (ICMSPart == null ? 0 : ICMSPart.vICMSST.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.vICMSST.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.vICMSST.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.vICMSST.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.vICMSST.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.vICMSST.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.vICMSST.GetValueOrDefault()) +
                   (ICMSSN900 == null ? 0 : ICMSSN900.vICMSST.GetValueOrDefault());
        } }

        [XmlIgnore]
		public decimal? vBC { get {
            return (ICMS00 == null ? 0 : ICMS00.vBC.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.vBC.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.vBC.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.vBC.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.vBC.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.vBC.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.vBC.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.vBC.GetValueOrDefault()) +
                   (ICMS90 == null ? 0 : ICMS90.vBC.GetValueOrDefault()) +
                   (ICMSPart == null ? 0 : ICMSPart.vBC.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.vBC.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.vBC.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.vBC.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.vBC.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.vBC.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.vBC.GetValueOrDefault()) +
                   (ICMSSN900 == null ? 0 : ICMSSN900.vBC.GetValueOrDefault());
        } }

        [XmlIgnore]
		public decimal? vBCST { get {
            return (ICMS00 == null ? 0 : ICMS00.vBCST.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.vBCST.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.vBCST.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.vBCST.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.vBCST.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.vBCST.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.vBCST.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.vBCST.GetValueOrDefault()) +
                   (ICMS90 == null ? 0 : ICMS90.vBCST.GetValueOrDefault()) +
                   (ICMSPart == null ? 0 : ICMSPart.vBCST.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.vBCST.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.vBCST.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.vBCST.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.vBCST.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.vBCST.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.vBCST.GetValueOrDefault()) +
                   (ICMSSN900 == null ? 0 : ICMSSN900.vBCST.GetValueOrDefault());
        } }

        [XmlIgnore]
		public decimal? pICMS { get {
            return (ICMS00 == null ? 0 : ICMS00.pICMS.GetValueOrDefault()) +
                   (ICMS10 == null ? 0 : ICMS10.pICMS.GetValueOrDefault()) +
                   (ICMS20 == null ? 0 : ICMS20.pICMS.GetValueOrDefault()) +
                   (ICMS30 == null ? 0 : ICMS30.pICMS.GetValueOrDefault()) +
                   (ICMS40 == null ? 0 : ICMS40.pICMS.GetValueOrDefault()) +
                   (ICMS51 == null ? 0 : ICMS51.pICMS.GetValueOrDefault()) +
                   (ICMS60 == null ? 0 : ICMS60.pICMS.GetValueOrDefault()) +
                   (ICMS70 == null ? 0 : ICMS70.pICMS.GetValueOrDefault()) +
                   (ICMS90 == null ? 0 : ICMS90.pICMS.GetValueOrDefault()) +
                   (ICMSPart == null ? 0 : ICMSPart.pICMS.GetValueOrDefault()) +
                   (ICMSST == null ? 0 : ICMSST.pICMS.GetValueOrDefault()) +
                   (ICMSSN101 == null ? 0 : ICMSSN101.pICMS.GetValueOrDefault()) +
                   (ICMSSN102 == null ? 0 : ICMSSN102.pICMS.GetValueOrDefault()) +
                   (ICMSSN201 == null ? 0 : ICMSSN201.pICMS.GetValueOrDefault()) +
                   (ICMSSN202 == null ? 0 : ICMSSN202.pICMS.GetValueOrDefault()) +
                   (ICMSSN500 == null ? 0 : ICMSSN500.pICMS.GetValueOrDefault()) +
                   (ICMSSN900 == null ? 0 : ICMSSN900.pICMS.GetValueOrDefault());
        } }

		[XmlIgnore]
		public int? CST { get {
			return (ICMS00 != null ? ICMS00.CST :
				    ICMS10 != null ? ICMS10.CST :
				    ICMS20 != null ? ICMS20.CST :
				    ICMS30 != null ? ICMS30.CST :
				    ICMS40 != null ? ICMS40.CST :
				    ICMS51 != null ? ICMS51.CST :
				    ICMS60 != null ? ICMS60.CST :
				    ICMS70 != null ? ICMS70.CST :
				    ICMS90 != null ? ICMS90.CST :
				    ICMSPart != null ? ICMSPart.CST :
				    ICMSST != null ? ICMSST.CST :
				    ICMSSN101 != null ? ICMSSN101.CST :
				    ICMSSN102 != null ? ICMSSN102.CST :
				    ICMSSN201 != null ? ICMSSN201.CST :
				    ICMSSN202 != null ? ICMSSN202.CST :
				    ICMSSN500 != null ? ICMSSN500.CST :
				    ICMSSN900 != null ? ICMSSN900.CST : (int ?)null);
		} }

		[XmlIgnore]
		public int? CSOSN { get {
			return (ICMS00 != null ? ICMS00.CSOSN :
				    ICMS10 != null ? ICMS10.CSOSN :
				    ICMS20 != null ? ICMS20.CSOSN :
				    ICMS30 != null ? ICMS30.CSOSN :
				    ICMS40 != null ? ICMS40.CSOSN :
				    ICMS51 != null ? ICMS51.CSOSN :
				    ICMS60 != null ? ICMS60.CSOSN :
				    ICMS70 != null ? ICMS70.CSOSN :
				    ICMS90 != null ? ICMS90.CSOSN :
				    ICMSPart != null ? ICMSPart.CSOSN :
				    ICMSST != null ? ICMSST.CSOSN :
				    ICMSSN101 != null ? ICMSSN101.CSOSN :
				    ICMSSN102 != null ? ICMSSN102.CSOSN :
				    ICMSSN201 != null ? ICMSSN201.CSOSN :
				    ICMSSN202 != null ? ICMSSN202.CSOSN :
				    ICMSSN500 != null ? ICMSSN500.CSOSN :
				    ICMSSN900 != null ? ICMSSN900.CSOSN : (int ?)null);
		} }

		[XmlIgnore]
		public int? orig { get {
			return (ICMS00 != null ? ICMS00.orig :
					ICMS10 != null ? ICMS10.orig :
					ICMS20 != null ? ICMS20.orig :
					ICMS30 != null ? ICMS30.orig :
					ICMS40 != null ? ICMS40.orig :
					ICMS51 != null ? ICMS51.orig :
					ICMS60 != null ? ICMS60.orig :
					ICMS70 != null ? ICMS70.orig :
					ICMS90 != null ? ICMS90.orig :
					ICMSPart != null ? ICMSPart.orig :
					ICMSST != null ? ICMSST.orig :
					ICMSSN101 != null ? ICMSSN101.orig :
					ICMSSN102 != null ? ICMSSN102.orig :
					ICMSSN201 != null ? ICMSSN201.orig :
					ICMSSN202 != null ? ICMSSN202.orig :
					ICMSSN500 != null ? ICMSSN500.orig :
					ICMSSN900 != null ? ICMSSN900.orig : (int?)null);
		} }

	}
}
