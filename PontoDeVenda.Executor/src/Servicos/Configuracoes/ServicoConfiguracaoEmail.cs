/*
 * Saves, tests and reads the current SMTP settings, and never returns the stored password: reads
 * hand back the SenhaFrontend placeholder in its place. Salvar and TestarConexao both copy port,
 * sender, host and SSL flag through MapearModelParaConfiguracaoEmail. Both then treat an incoming
 * placeholder as "keep the stored password". Salvar encrypts a new password with CryptHelper
 * before storing it, then notifies the marketing service. TestarConexao builds an unsaved entity
 * and gives the SMTP tester a plain-text password.
 */
using System;
using Belririx.Core.Dominio.Servicos.Criptografia;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Executor.Models.Configuracao;
using Varejo.Core.Email;

namespace PontoDeVenda.Executor.Servicos.Configuracoes
{
    public class ServicoConfiguracaoEmail
    {
        /// <summary>
        /// Sent to the client instead of the real password; receiving it back unchanged means the
        /// user did not edit the password field.
        /// </summary>
        public const string SenhaFrontend = "#7#8#5#I#N#9#6#V#A#4#5#J#O#";

        private readonly IRepositorioConfiguracaoEmail repositorioConfiguracaoEmail;
        private readonly ITestadorConexaoSmtp testadorConexaoSmtp;
        private readonly IServicoMarketing servicoMarketing;

        public ServicoConfiguracaoEmail(IRepositorioConfiguracaoEmail repositorioConfiguracaoEmail, ITestadorConexaoSmtp testadorConexaoSmtp, IServicoMarketing servicoMarketing)
        {
            this.repositorioConfiguracaoEmail = repositorioConfiguracaoEmail;
            this.testadorConexaoSmtp = testadorConexaoSmtp;
            this.servicoMarketing = servicoMarketing;
        }

        public void Salvar(ConfiguracaoEmailRequestModel model)
        {
            var configuracaoEmail = repositorioConfiguracaoEmail.ObterConfiguracaoEmailAtual();
            // With nothing saved yet, a fresh entity is filled and stored, so the first save
            // creates the record.
            configuracaoEmail = configuracaoEmail ?? new ConfiguracaoEmail();

            MapearModelParaConfiguracaoEmail(model, configuracaoEmail);
            // A placeholder password leaves the stored encrypted value untouched; any other value,
            // including null, is encrypted and replaces it.
            if (model.SenhaSmtp != SenhaFrontend)
            {
                configuracaoEmail.SenhaSmtp = model.SenhaSmtp;
                configuracaoEmail.SenhaSmtp = CryptHelper.Criptografar(configuracaoEmail.SenhaSmtp);
            }

            repositorioConfiguracaoEmail.Salvar(configuracaoEmail);
            // Runs after every save, including saves that kept the old password.
            this.servicoMarketing.EmailConfigurado();
        }

        public void TestarConexao(ConfiguracaoEmailRequestModel model)
        {
            var configuracaoEmail = new ConfiguracaoEmail();
            MapearModelParaConfiguracaoEmail(model, configuracaoEmail);

            // The stored password is reused only for the same server, so it is not sent to a host
            // the user just typed in.
            if (model.SenhaSmtp == SenhaFrontend)
            {
                var atual = repositorioConfiguracaoEmail.ObterConfiguracaoEmailAtual();
                // Example: the stored port is 587, and the request has port 587 and a host
                // differing only in letter case, so the decrypted stored password is used; with
                // port 465 instead, the test runs with a null password.
                model.SenhaSmtp = MesmoServidorSmtp(atual, configuracaoEmail)
                    ? CryptHelper.Descriptografar(atual.SenhaSmtp)
                    : null;
            }

            configuracaoEmail.SenhaSmtp = model.SenhaSmtp;
            testadorConexaoSmtp.TestarConexao(configuracaoEmail);
        }

        private static bool MesmoServidorSmtp(ConfiguracaoEmail atual, ConfiguracaoEmail informada)
        {
            // The port must match exactly, while the host match ignores letter case; a missing
            // stored record never matches.
            return atual != null
                && atual.PortaSmtp == informada.PortaSmtp
                && string.Equals(atual.UriServidorSmtp, informada.UriServidorSmtp, StringComparison.OrdinalIgnoreCase);
        }

        private void MapearModelParaConfiguracaoEmail(ConfiguracaoEmailRequestModel model, ConfiguracaoEmail configuracaoEmail)
        {
            // A missing port is stored as -1.
            configuracaoEmail.PortaSmtp = model.PortaSmtp ?? -1;
            configuracaoEmail.EmailRemetente = model.EmailRemetente;
            configuracaoEmail.NomeRemetente = model.NomeRemetente;
            configuracaoEmail.UriServidorSmtp = model.UriServidorSmtp;
            // UsaSsl must be set, because .Value throws InvalidOperationException on null.
            configuracaoEmail.UsaSsl = model.UsaSsl.Value;
        }

        public ConfiguracaoEmailResponseModel ObterConfiguracaoEmailAtual()
        {
            var configuracao = repositorioConfiguracaoEmail.ObterConfiguracaoEmailAtual();
            // Callers get null, not an empty model, when no settings were ever saved.
            if (configuracao == null) return null;

            return new ConfiguracaoEmailResponseModel
            {
                PortaSmtp = configuracao.PortaSmtp,
                EmailRemetente = configuracao.EmailRemetente,
                NomeRemetente = configuracao.NomeRemetente,
                UriServidorSmtp = configuracao.UriServidorSmtp,
                SenhaSmtp = SenhaFrontend,
                UsaSsl = configuracao.UsaSsl,
            };
        }
    }
}
