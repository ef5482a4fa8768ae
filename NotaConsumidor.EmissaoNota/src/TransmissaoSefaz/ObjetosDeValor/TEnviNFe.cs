using NotaConsumidor.Dominio.EstruturaParaXml;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor
{
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [XmlRoot("enviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TEnviNFe
    {
        private List<TNFev2> listaNFeField;
        private string versaoField;
        private string idLoteField;

        public TEnviNFe()
        {
            ListaNFe = new List<TNFev2>();
        }

        public TEnviNFe(string versao, string idLote) : this()
        {
            this.versao = versao;
            this.idLote = idLote;
        }

        [XmlIgnore]
        private List<TNFev2> ListaNFe
        {
            set { listaNFeField = value; }
            get { return listaNFeField; }
        }

        public void AdicionarNota(TNFev2 nfe)
        {
            ListaNFe.Add(nfe);
        }

        [XmlAttribute]
        public string versao
        {
            set { versaoField = value; }
            get { return versaoField; }
        }

        public string idLote
        {
            set { idLoteField = value; }
            get { return idLoteField; }
        }

        public int indSinc
        {
            set { }
            get { return 1; }
        }

        [XmlElement("NFe")]
        public TNFev2[] NFe
        {
            set { ListaNFe = new List<TNFev2>(value); }
            get { return ListaNFe.ToArray(); }
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TProtNFe : TProtNFeBase
    {
    }

    [XmlRoot("protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TProtNFeBase
    {
        private TProtNFeInfProtBase infProtField;
        private string versaoField;

        public TProtNFeInfProtBase infProt
        {
            set { infProtField = value; }
            get { return infProtField; }
        }

        [XmlAttribute]
        public string versao
        {
            set { versaoField = value; }
            get { return versaoField; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    public class TProtNFeInfProtv2 : TProtNFeInfProtBase { }


    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [XmlRoot("retConsReciNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [DesignerCategory("code")]
    public class TRetConsReciNFev2 : ITRetEnviNFe
    {
        private int tpAmbField;
        private string verAplicField;
        private string nRecField;
        private string cStatField;
        private string xMotivoField;
        private int cUFField;
        private string cMsgField;
        private string xMsgField;
        private List<TProtNFe> protNFeField;

        private string versaoField;

        public int tpAmb
        {
            set { tpAmbField = value; }
            get { return tpAmbField; }
        }

        public string verAplic
        {
            set { verAplicField = value; }
            get { return verAplicField; }
        }

        public string nRec
        {
            set { nRecField = value; }
            get { return nRecField; }
        }

        public string cStat
        {
            set { cStatField = value; }
            get { return cStatField; }
        }

        public string xMotivo
        {
            set { xMotivoField = value; }
            get { return xMotivoField; }
        }

        public int cUF
        {
            set { cUFField = value; }
            get { return cUFField; }
        }

        public string cMsg
        {
            set { cMsgField = value; }
            get { return cMsgField; }
        }

        public string xMsg
        {
            set { xMsgField = value; }
            get { return xMsgField; }
        }

        [XmlElement("protNFe")]
        public List<TProtNFe> protNFe
        {
            set { protNFeField = value; }
            get { return protNFeField; }
        }

        [XmlAttribute]
        public string versao
        {
            set { versaoField = value; }
            get { return versaoField; }
        }

        [XmlIgnore]
        public TProtNFeBase protNFeBase
        {
            get
            {
                return protNFe != null && protNFe.Count > 0 ? protNFe[0] : null;
            }
        }

    }

    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [XmlRoot("retEnviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [DesignerCategory("code")]
    public class TRetEnviNFev2 : ITRetEnviNFe
    {
        private int tpAmbField;
        private string verAplicField;
        private string cStatField;
        private string xMotivoField;
        private int cUFField;
        private DateTime dhRecbtoField;
        private TRetEnviNFeInfRecv2 infRecField;
        private string versaoField;
        private TProtNFe protNFeField;
        private string cMsgField;
        private string xMsgField;

        public int tpAmb
        {
            set { tpAmbField = value; }
            get { return tpAmbField; }
        }

        public string verAplic
        {
            set { verAplicField = value; }
            get { return verAplicField; }
        }

        public string cStat
        {
            set { cStatField = value; }
            get { return cStatField; }
        }

        public string xMotivo
        {
            set { xMotivoField = value; }
            get { return xMotivoField; }
        }

        public int cUF
        {
            set { cUFField = value; }
            get { return cUFField; }
        }

        public DateTime dhRecbto
        {
            set { dhRecbtoField = value; }
            get { return dhRecbtoField; }
        }

        public TRetEnviNFeInfRecv2 infRec
        {
            set { infRecField = value; }
            get { return infRecField; }
        }

        [XmlAttribute]
        public string versao
        {
            set { versaoField = value; }
            get { return versaoField; }
        }

        public TProtNFe protNFe
        {
            set { protNFeField = value; }
            get { return protNFeField; }
        }

        public TProtNFeBase protNFeBase
        {
            get
            {
                return this.protNFe;
            }
        }

        public string cMsg
        {
            set { cMsgField = value; }
            get { return cMsgField; }
        }

        public string xMsg
        {
            set { xMsgField = value; }
            get { return xMsgField; }
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class TRetEnviNFeInfRecv2
    {
        private string nRecField;
        private string tMedField;

        public string nRec
        {
            set { nRecField = value; }
            get { return nRecField; }
        }

        public string tMed
        {
            set { tMedField = value; }
            get { return tMedField; }
        }
    }

    public class TProtNFeInfProtBase
    {
        private int? tpAmbField;
        private string verAplicField;
        private string chNFeField;
        private string dhRecbtoFusoField;


        private string nProtField;
        private string digValField;
        private string cStatField;
        private string xMotivoField;
        private string cMsgField;
        private string xMsgField;
        private string idField;

        public int? tpAmb
        {
            set { tpAmbField = value; }
            get { return tpAmbField; }
        }

        public string verAplic
        {
            set { verAplicField = value; }
            get { return verAplicField; }
        }

        public string chNFe
        {
            set { chNFeField = value; }
            get { return chNFeField; }
        }

        [XmlIgnore]
        public DateTime dhRecbto
        {
            set
            {
                dhRecbtoFuso = value.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
            get
            {
                var valido = DateTimeOffset.TryParseExact(dhRecbtoFuso, new[] {"yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd"},
                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dataRecebimento);
                return valido ? dataRecebimento.DateTime : DateTime.Now;
            }
        }

        [XmlElement("dhRecbto")]
        public string dhRecbtoFuso
        {
            set { dhRecbtoFusoField = value; }
            get { return dhRecbtoFusoField; }
        }

        public string nProt
        {
            set { nProtField = value; }
            get { return nProtField; }
        }

        public string digVal
        {
            set { digValField = value; }
            get { return digValField; }
        }

        public string cStat
        {
            set { cStatField = value; }
            get { return cStatField; }
        }

        public string xMotivo
        {
            set { xMotivoField = value; }
            get { return xMotivoField; }
        }

        public string cMsg
        {
            set { cMsgField = value; }
            get { return cMsgField; }
        }

        public string xMsg
        {
            set { xMsgField = value; }
            get { return xMsgField; }
        }

        [XmlAttribute(DataType = "ID")]
        public string Id
        {
            set { idField = value; }
            get { return idField; }
        }
    }
}
