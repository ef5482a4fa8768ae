using Belririx.Certificado.Dominio.ObjetosDeValor;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor
{
    /// <summary>
    /// Where and with what a call goes: service, address, client certificate, and the schema
    /// version and state of the message.
    /// </summary>
    public class InfConfiguracaoWs
    {
        /// <summary>
        /// The factories always pass true for the sixth argument; the transport reads nothing
        /// from it.
        /// </summary>
        public InfConfiguracaoWs(TipoWebService tipoWebService, string url, Certificado certificado, string versaoSchema, int cUF, bool ativo, VersaoNFe versaoNFe)
        {
            TipoWebService = tipoWebService;
            Url = url;
            Certificado = certificado;
            VersaoSchema = versaoSchema;
            CUF = cUF;
            VersaoNFe = versaoNFe;
        }

        public TipoWebService TipoWebService { get; private set; }

        public string Url { get; private set; }

        public Certificado Certificado { get; private set; }

        public string VersaoSchema { get; private set; }

        public int CUF { get; private set; }

        public VersaoNFe VersaoNFe { get; private set; }

        public override string ToString()
        {
            return string.Format("Serviço: {0}, Url: {1}, UF: {2}, Versão: {3}", TipoWebService, Url, CUF, VersaoSchema);
        }
    }
}
