/*
 * Reads the stored configuration on each call and reports, as a message for the user, whether the
 * CSC and its identifier can be used.
 */
using PontoDeVenda.Dominio.Configuracoes;

namespace PontoDeVenda.Dominio.Notificacoes.Configuracao
{
    /// <summary>
    /// The note's QR code needs the CSC and its numeric identifier; null means they are in place.
    /// </summary>
    internal class VerificadorConfiguracaoCsc : IVerificadorConfiguracaoCsc
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public VerificadorConfiguracaoCsc(IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public string ObterNotificacoes()
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            int idCsc;

            // Any one of these gives the same message: no configuration, a blank CSC, or an
            // identifier that does not parse as an int, such as "12a". The null test comes first
            // so a missing configuration is never read.
            if (configuracao == null || string.IsNullOrWhiteSpace(configuracao.Csc) || !int.TryParse(configuracao.IdCsc, out idCsc))
                return "O CSC (Código de Segurança do Contribuinte) e o seu identificador não estão configurados. Informe-os na configuração do PDV.";

            return null;
        }
    }
}
