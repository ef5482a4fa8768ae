/*
 * Reads the e-mail settings from a dynamic form, builds a request model, validates it, and saves
 * it through the given service only when at least one field was filled and validation passed; the
 * validation result goes back to the caller either way.
 */
namespace PontoDeVenda.Executor.Modules
{
    using Nancy;
    using Nancy.ModelBinding;
    using Nancy.Responses;
    using Nancy.Validation;
    using PontoDeVenda.Executor.Modules.Base;
    using System;
    using PontoDeVenda.Executor.Models.Configuracao;
    using Varejo.Horario;
    using Varejo.Core;
    using Belririx.Core;
    using Belririx.Certificado;
    using PontoDeVenda.Executor.Servicos.Configuracoes;

    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        //Configuração de Email
        private ModelValidationResult SalvarConfiguracaoEmail(ServicoConfiguracaoEmail servicoConfiguracaoEmail, dynamic formulario)
        {
            // Each value is read through the dynamic form at runtime, so the variables are dynamic
            // too.
            var EmailRemetente = formulario["emailRemetente"].Value;
            var NomeRemetente = formulario["nomeRemetente"].Value;
            var ServidorSmtp = formulario["servidorSmtp"].Value;
            var PortaSmtp = formulario["portaSmtp"].Value;
            var SenhaSmtp = formulario["senhaSmtp"].Value;
            var UsaSsl = formulario["usaSsl"].Value;

            var configuracaoEmailRequestModel = new ConfiguracaoEmailRequestModel()
            {
                EmailRemetente = EmailRemetente,
                NomeRemetente = NomeRemetente,
                PortaSmtp = !string.IsNullOrWhiteSpace(PortaSmtp) ? Convert.ToInt32(PortaSmtp) : (int?)null,
                SenhaSmtp = SenhaSmtp,
                UriServidorSmtp = ServidorSmtp,
                UsaSsl = UsaSsl == "true"
            };

            var validacao = ValidarModel(configuracaoEmailRequestModel);
            // An all-blank form is validated but never saved.
            if (configuracaoEmailRequestModel.AlgumDosCamposFoiPreenchido && validacao.IsValid)
                servicoConfiguracaoEmail.Salvar(configuracaoEmailRequestModel);

            return validacao;
        }
    }
}
