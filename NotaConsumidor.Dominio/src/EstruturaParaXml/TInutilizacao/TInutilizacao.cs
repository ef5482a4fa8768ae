namespace NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao
{
    using System.Xml.Serialization;
    using NotaConsumidor.Dominio.Ambiente;
    using NotaConsumidor.Dominio.Endereco;
    using NotaConsumidor.Dominio.ObjetosDeValor;
    using Varejo.Core.Extensions;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = Helpers.XmlHelper.NameSpace)]
    [System.Xml.Serialization.XmlRootAttribute("inutNFe", Namespace = Helpers.XmlHelper.NameSpace, IsNullable = false)]
    public class TInutNFe
    {

        /// <remarks/>
        public TInutNFeInfInut infInut { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

        [XmlIgnore]
        public long Cnpj
        {
            get { return this.infInut.CNPJ; }
        }

        [XmlIgnore]
        public TipoAmbiente TipoAmbiente
        {
            get { return (TipoAmbiente)infInut.tpAmb; }
        }

        [XmlIgnore]
        public Estado Estado
        {
            get { return (Estado)infInut.cUF; }
        }

        public override string ToString()
        {
            try
            {
                return string.Format("Cnpj: {0}, Serie: {1}, Numero Inicial {2}, Numero Final {3}",
                                     infInut.CNPJ, infInut.serie, infInut.nNFIni, infInut.nNFFin);
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        public static TInutNFe Criar(int tipoAmbiente, ChaveNFCe chaveNFCe, string motivo)
        {
            return Criar(tipoAmbiente, chaveNFCe.CnpjEmissor, chaveNFCe.CodigoUF, chaveNFCe.Serie,
                         chaveNFCe.Numero, chaveNFCe.Numero, motivo);
        }

        public static TInutNFe Criar(int tipoAmbiente, long cnpj, int uf, int serie, int numeroInicial, int numeroFinal, string motivo)
        {
            return new TInutNFe
                       {
                           versao = NotaConsumidor.Dominio.PacoteXmlSchema.ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.InutNFe,
                           infInut = new TInutNFeInfInut
                                         {
                                             CNPJ = cnpj,
                                             tpAmb = tipoAmbiente,
                                             cUF = uf,
                                             ano = System.DateTime.Now.ToString("yy"),
                                             mod = 65,
                                             serie = serie,
                                             nNFIni = numeroInicial,
                                             nNFFin = numeroFinal,
                                             xJust = motivo
                                         }
                       };
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = Helpers.XmlHelper.NameSpace)]
    public class TInutNFeInfInut
    {
        private string xJustField;

        public TInutNFeInfInut()
        {
            this.xServ = "INUTILIZAR";
        }
        /// <remarks/>
        public int tpAmb { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string xServ { get; set; }

        /// <remarks/>
        public int cUF { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ano { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long CNPJ { get; set; }

        [XmlElement("CNPJ")]
        public string CNPJString
        {
            get { return CNPJ.ToString().PadLeft(14, '0'); }
            set { CNPJ = long.Parse(value); }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int mod { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int serie { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int nNFIni { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int nNFFin { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string xJust
        {
            get { return xJustField; }
            set { xJustField = value; }
        }

        [XmlElement("xJust")]
        public string xJustXml
        {
            get
            {
                return xJustField.RemoverInvalidos();
            }
            set
            {
                xJustField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return string.Format("ID{0:D2}{1}{2:D14}{3:D2}{4:D3}{5:D9}{6:D9}", cUF, ano, CNPJ, mod, serie, nNFIni, nNFFin);
            }
            set { }
        }

    }
}
