using NotaConsumidor.Dominio.Contingencia;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NotaConsumidor.Dominio.Endereco;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    [GeneratedCode("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("NFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    [DesignerCategory("code")]
    [Serializable]
    public class TNFev2
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public TNFeInfNFev2 infNFe { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public TNFeInfNFeSuplv2 infNFeSupl { get; set; }

        [XmlIgnore]
        public bool infNFeSuplSpecified
        {
            get { return infNFeSupl != null && infNFeSupl.AlgumCampoSeraSerializado; }
            set { }
        }

        public void AtualizarUrlConsultaNFCe(string urlConsultaNFC, string urlChave)
        {
            if (infNFeSupl == null)
            {
                infNFeSupl = new TNFeInfNFeSuplv2();
            }

            infNFeSupl.qrCode = urlConsultaNFC;
            infNFeSupl.urlChave = urlChave;
        }

        [XmlIgnore]
        public TipoEmissaoNFCe TipoEmissao => (TipoEmissaoNFCe)infNFe.ide.tpEmis;

        [XmlIgnore]
        public long Cnpj => infNFe.emit.CNPJ;

        [XmlIgnore]
        public Estado Estado => (Estado)infNFe.ide.cUF;

        [XmlIgnore]
        public TipoAmbiente TipoAmbiente => (TipoAmbiente)infNFe.ide.tpAmb;

        [XmlIgnore]
        public int NumVersaoSchema { get; set; }

        [XmlIgnore]
        public VersaoPacote VersaoSchema
        {
            get => (VersaoPacote)NumVersaoSchema;
            set => NumVersaoSchema = (int)value;
        }

        [XmlIgnore]
        public VersaoNFe VersaoNFe => VersaoSchema != VersaoPacote.NAO_CONFIGURADO ? _versaoPacote.VersaoNFe : ConfiguracaoVersaoPacote.ObterVersaoNFe(infNFe.versao);
        [XmlIgnore]
        private readonly ConfiguracaoVersaoPacote _versaoPacote;

        public decimal ValorTotalDosTributos
        {
            get => infNFe.total.ICMSTot.vTotTrib ?? 0;
        }

        public bool ConsumidorEstaInformado => !(infNFe.dest == null);

        public void ConsolidarDadosContingenciaNFe()
        {
            if (TipoEmissao == TipoEmissaoNFCe.Normal)
                throw new ArgumentException("Não é possivel informar dados de contingencia para o tipo de emissão normal");

            infNFe.ide.xJust = infNFe.ide.xJust ?? "Contingencia Automatica - Problema de comunicacao com a Sefaz";
            infNFe.ide.dhCont = infNFe.ide.dhCont.HasValue ? infNFe.ide.dhCont : infNFe.ide.dhEmi;
        }

        public void LimpaCamposContingencia()
        {
            infNFe.ide.dhCont = null;
            infNFe.ide.xJust = null;
        }

        public override string ToString()
        {
            try
            {
                return $"Cnpj: {infNFe.emit.CNPJ}, Serie: {infNFe.ide.serie}, Numero {infNFe.ide.nNF}";
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
