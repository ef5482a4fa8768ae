namespace PontoDeVenda.Executor.Modules
{
    using Nancy;
    using Nancy.ModelBinding;
    using Nancy.Responses;
    using Nancy.Validation;
    using PontoDeVenda.Executor.Excecoes;
    using PontoDeVenda.Executor.Modules.Base;
    using PontoDeVenda.Executor.Servicos;
    using System;
    using Varejo.BancoDados.Prisma;
    using Varejo.BancoDados.Prisma.Componente;
    using PontoDeVenda.Dominio.Entity.Administrativo;
    using PontoDeVenda.Dominio.Entity.Cadastros;
    using PontoDeVenda.Dominio.Entity.Cadastros.Fiscal;
    using PontoDeVenda.Dominio.Entity.Cadastros.PDV;
    using PontoDeVenda.Dominio.Entity.GerenciamentoDocumentoFiscal;
    using Belririx.Repositorios.Repositorio;
    using PontoDeVenda.Executor.Models.Configuracao;
    using Varejo.Horario;
    using PontoDeVenda.Executor.DAO;
    using PontoDeVenda.Executor.Models.Administrativo;
    using PontoDeVenda.Executor.Models.Faturamento;
    using PontoDeVenda.Executor.ExtensionMethods;
    using Varejo.Core.Entity.cadastros;
    using Varejo.Core;
    using PontoDeVenda.Executor.Servicos.Faturamento;
    using Nancy.Json;
    using Varejo.Csv.Extensions;
    using Varejo.Csv;
    using Belririx.Core;
    using Belririx.Certificado;
    using System.Web.UI;
    using PontoDeVenda.Dominio.Entity;
    using PontoDeVenda.Executor.Servicos.Configuracoes;

    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        //Configuração de Email
        private ModelValidationResult SalvarConfiguracaoEmail(ServicoConfiguracaoEmail servicoConfiguracaoEmail, dynamic formulario)
        {
            // The form is read as dynamic, so each value is resolved at run time; a field absent
            // from the form is not reported here, and the checks below rely on the model
            // validator.
            var EmailRemetente = formulario["emailRemetente"].Value;
            var NomeRemetente = formulario["nomeRemetente"].Value;
            var ServidorSmtp = formulario["servidorSmtp"].Value;
            var PortaSmtp = formulario["portaSmtp"].Value;
            var SenhaSmtp = formulario["senhaSmtp"].Value;
            var UsaSsl = formulario["usaSsl"].Value;

            // An empty or blank port becomes null rather than zero. A non-numeric port makes
            // Convert.ToInt32 throw before any validation runs.
            var configuracaoEmailRequestModel = new ConfiguracaoEmailRequestModel()
            {
                EmailRemetente = EmailRemetente,
                NomeRemetente = NomeRemetente,
                PortaSmtp = !string.IsNullOrWhiteSpace(PortaSmtp) ? Convert.ToInt32(PortaSmtp) : (int?)null,
                SenhaSmtp = SenhaSmtp,
                UriServidorSmtp = ServidorSmtp,
                UsaSsl = UsaSsl == "true"
            };

            // Validation always runs and its result is always returned. Saving happens only when
            // at least one field was filled in and validation passed, so an entirely empty form
            // saves nothing.
            var validacao = ValidarModel(configuracaoEmailRequestModel);
            if (configuracaoEmailRequestModel.AlgumDosCamposFoiPreenchido && validacao.IsValid)
                servicoConfiguracaoEmail.Salvar(configuracaoEmailRequestModel);

            return validacao;
        }
    }
}
