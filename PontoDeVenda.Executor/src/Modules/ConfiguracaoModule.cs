/*
 * Exposes HTTP endpoints under "/configuracao" for reading and changing the point-of-sale
 * configuration and email settings, and for testing the email connection and thermal printing.
 * Each handler delegates to one of the injected services and wraps the outcome in a
 * ResultadoOperacao success or failure. The second indexer argument picks Transacao.ComTransacao
 * or Transacao.SemTransacao per route. When the third argument names a model type, the handler
 * reads the bound object from parametros.Model. The POST on "/" saves email settings before the
 * general configuration and stops at the first validation failure.
 */
using Nancy.Validation;
using PontoDeVenda.Executor.Extensions;
using PontoDeVenda.Executor.Models.Configuracao;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.Configuracoes;
using log4net;
using System.Reflection;
using Varejo.Nancy.Extensoes;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        /// <summary>
        /// Logger named after the declaring type; only the COM port route writes to it.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the same instance as the constructor parameter. Most handlers capture the
        /// parameter, while the port and printer routes read this field.
        /// </summary>
        private readonly ServicoConfiguracao servicoConfiguracao;

        public ConfiguracaoModule(
            ServicoConfiguracao servicoConfiguracao,
            ServicoConfiguracaoEmail servicoConfiguracaoEmail,
            ServicoTesteImpressaoTermica servicoTesteImpressaoTermica,
            ServicoBloqueios servicoBloqueios)
            : base("/configuracao")
        {
            this.servicoConfiguracao = servicoConfiguracao;

            // Returns the configuration together with lock data. Reading .Value on DataBloqueio
            // and OnboardingCompleto requires the lock data to carry both values.
            Get["/", Transacao.ComTransacao, null, false] = _ =>
            {
                var configuracao = servicoConfiguracao.BuscarConfiguracao();
                var validacao = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();

                return ResultadoOperacao
                    .ComBloqueio(configuracao, validacao.DataBloqueio.Value, validacao.OnboardingCompleto.Value);

            };

            // Reports only whether BuscarConfiguracao returned an object. Unlike the neighbouring
            // routes, it never dereferences the configuration, so a missing one yields false
            // instead of an exception.
            Get["/existe-configuracao-definida", Transacao.ComTransacao, null, false] = _ =>
            {
                var configuracao = servicoConfiguracao.BuscarConfiguracao();

                return ResultadoOperacao
                    .ComSucesso(configuracao != null);
            };

            // Reads configuracao.Id directly, so this route needs an existing configuration;
            // "/existe-configuracao-definida" tells callers whether one exists.
            Get["/obter-tipo-geracao-codigo-produto", Transacao.ComTransacao, null, false] = _ =>
            {
                var configuracao = servicoConfiguracao.BuscarConfiguracao();

                return ResultadoOperacao
                    .ComSucesso(new
                    {
                        Id = configuracao.Id,
                        TipoGeracaoCodigoProduto = configuracao.TipoGeracaoCodigoProduto
                    });
            };

            Get["/obter-ambiente", Transacao.ComTransacao, null, false] = _ =>
            {
                var configuracao = servicoConfiguracao.BuscarConfiguracao();
                var validacao = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();

                return ResultadoOperacao
                    .ComSucesso(new
                    {
                        Id = configuracao.Id,
                        TipoAmbiente = configuracao.TipoAmbiente
                    });
            };

            // Sends the boolean from ConfiguracaoEhValida as the success payload without opening a
            // transaction.
            Get["estah-valida", Transacao.SemTransacao, null, false] = _ =>
            {
                var estahValida = servicoConfiguracao.ConfiguracaoEhValida();

                return ResultadoOperacao.ComSucesso(estahValida);
            };

            Get["/possui-certificado", Transacao.SemTransacao, null, false] = _ =>
            {
                var possuiCertificado = servicoConfiguracao.PossuiCertificado();

                return ResultadoOperacao.ComSucesso(possuiCertificado);
            };

            // Both saves read the same Request.Form. If the email settings fail validation,
            // SalvarConfiguracao is never called, and the email errors are returned on their own.
            Post["/", Transacao.ComTransacao, null, false] = _ =>
            {
                ModelValidationResult resultadoValidacaoConfiguracaoEmail = SalvarConfiguracaoEmail(servicoConfiguracaoEmail, Request.Form);

                if (!resultadoValidacaoConfiguracaoEmail.IsValid)
                {
                    return ResultadoOperacao
                        .ComFalha(this.ArrayDeErrosDeValidacao(resultadoValidacaoConfiguracaoEmail));
                }

                // Reached only after the email settings have passed validation.
                ModelValidationResult resultadoValidacao = SalvarConfiguracao(Request.Form);

                if (!resultadoValidacao.IsValid)
                {
                    return ResultadoOperacao
                        .ComFalha(this.ArrayDeErrosDeValidacao(resultadoValidacao));
                }

                return ResultadoOperacao.ComSucesso();
            };
            // The body is bound to ConfiguracaoTipoGeracaoCodigoProdutoModel. Its
            // TipoGeracaoCodigoProdutoEnum must hold a value, because .Value is read before
            // saving.
            Put["/tipo-geracao-codigo-produto", Transacao.ComTransacao, typeof(ConfiguracaoTipoGeracaoCodigoProdutoModel), false] = parametros =>
            {
                var tipoGeracaoCodigoProdutoAhSerSalvo = (ConfiguracaoTipoGeracaoCodigoProdutoModel)parametros.Model;

                servicoConfiguracao.SalvarTipoGeracaoCodigoProduto(tipoGeracaoCodigoProdutoAhSerSalvo.TipoGeracaoCodigoProdutoEnum.Value);

                return ResultadoOperacao.ComSucesso();
            };

            // Takes no body and returns success once VirarParaProducao returns.
            Put["/virar-para-producao", Transacao.ComTransacao, null, false] = _ =>
            {
                servicoConfiguracao.VirarParaProducao();

                return ResultadoOperacao.ComSucesso();
            };

            Get["/email", Transacao.ComTransacao, null, false] = _ =>
            {
                var configuracaoEmail = servicoConfiguracaoEmail.ObterConfiguracaoEmailAtual();

                return ResultadoOperacao.ComSucesso(configuracaoEmail);
            };

            // Runs without a transaction and returns success whenever TestarConexao completes
            // without throwing.
            Post["/email/testar", Transacao.SemTransacao, typeof(ConfiguracaoEmailRequestModel), false] = parametros =>
            {
                var configuracaoEmail = (ConfiguracaoEmailRequestModel)parametros.Model;

                servicoConfiguracaoEmail.TestarConexao(configuracaoEmail);

                return ResultadoOperacao.ComSucesso();
            };

            // Same pattern as the email test: the bound printer data goes to the thermal print
            // test, and success follows if no exception is thrown.
            Post["/testar-impressao", Transacao.SemTransacao, typeof(ConfiguracaoImpressoraDadosModel), false] = parametros =>
            {
                var model = (ConfiguracaoImpressoraDadosModel)parametros.Model;

                servicoTesteImpressaoTermica.TestarImpressaoTermica(model);

                return ResultadoOperacao.ComSucesso();
            };

            // Passes null to ObterPortasCOM and logs each returned port at info level before
            // sending the list. An empty list produces no log lines.
            Get["/portas-com", Transacao.ComTransacao, null, false] = _ =>
            {
                var portas = this.servicoConfiguracao.ObterPortasCOM(null);

                foreach (var porta in portas)
                {
                    this.logger.InfoFormat("Porta COM encontrada: {0}", porta);
                }

                return ResultadoOperacao.ComSucesso(portas);
            };

            Get["/impressoras", Transacao.ComTransacao, null, false] = _ =>
            {
                var impressoras = this.servicoConfiguracao.ObterImpressoras();

                return ResultadoOperacao
                    .ComSucesso(impressoras);
            };
        }
    }
}
