using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NotaConsumidor.Dominio.Endereco;
using PontoDeVenda.Dominio.Certificados;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    /// <summary>
    /// Factory da configuração da comunicação com os serviços da sefaz para emissão de nota.
    /// </summary>
    internal class ConfiguracaoEmissaoNotaWsFactory
    {
        private readonly IProvedorCertificado provedorCertificado;

        /// <summary>
        /// Inicializa uma nova instância da factory de configuração da comunicação com os webservices da nota.
        /// </summary>
        /// <param name="provedorCertificado">Provedor do certificado</param>
        public ConfiguracaoEmissaoNotaWsFactory(IProvedorCertificado provedorCertificado)
        {
            this.provedorCertificado = provedorCertificado;
        }

        /// <summary>
        /// Cria uma nova configuração para a emissão de notas.
        /// </summary>
        /// <param name="tipoAmbiente">Tipo do ambiente.</param>
        /// <param name="uf">Unidade federativa que será comunicada.</param>
        /// <returns>Configuração para a emissão de notas.</returns>
        public InfConfiguracaoWs CriarParaEnvioNota(TipoAmbiente tipoAmbiente, Estado uf)
        {
            // The endpoint depends on both the environment and the state, so each call can target
            // a different service.
            var urlWs = BuscadorUrlWs.Instancia.ObterUrlEnvioNFCe(tipoAmbiente, uf);
            var certificado = this.provedorCertificado.Obter();

            // The schema version comes from the latest package configuration, the same source
            // GeradorLoteNFCe uses for the enviNFe versao attribute, so both stay in step. The
            // state is passed as the numeric value of the Estado enum.
            return new InfConfiguracaoWs(
                   TipoWebService.NFe,
                   urlWs,
                   certificado,
                   Dominio.PacoteXmlSchema.ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.EnviNFe,
                   (int)uf,
                   true,
                   VersaoNFe.Versao4);

        }
    }
}
