/*
 * Turns a submitted configuration form into a ConfiguracaoModel and saves it when the model passes
 * validation. Printer brand and model ids are looked up through servicoConfiguracao so that
 * readable names are stored with them. Numeric fields that are blank become null or 0.
 * ConfiguracaoAvancadaImpressora and the environment check run before model validation. The first
 * uploaded file is handed to the save together with the model.
 */
using Belririx.Core._4._0.Extensions;
using log4net;
using Nancy;
using Nancy.Validation;
using PontoDeVenda.Executor.Models.Configuracao;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Configuracoes;
using System;
using System.Linq;
using Varejo.Horario;
using Varejo.Nancy.Extensoes;

namespace PontoDeVenda.Executor.Modules
{
    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        /// <summary>
        /// Returns the validation result whether or not anything was saved, so the caller can tell
        /// from IsValid whether the configuration was stored.
        /// </summary>
        private ModelValidationResult SalvarConfiguracao(dynamic formulario)
        {
            dynamic serie = formulario.serie.Value;
            dynamic proximoNumero = formulario.proximoNumero.Value;
            dynamic idCsc = formulario.idCsc.Value;
            dynamic csc = formulario.csc.Value;
            dynamic tipoAmbiente = formulario.tipoAmbiente.Value;
            dynamic quantidadeDiasHistoricoBackup = formulario.quantidadeDiasHistoricoBackup.Value;
            dynamic senhaCertificado = formulario.senhaCertificado.Value;
            dynamic formaImpressao = formulario.formaImpressao.Value;
            dynamic impressoraSelecionada = formulario.impressoraSelecionada.Value;
            dynamic porta = formulario.porta.Value;
            dynamic ehImpressoraSerial = formulario.ehImpressoraSerial.Value;
            dynamic marcaImpressora = formulario.marcaImpressora.Value;
            dynamic modeloImpressora = formulario.modeloImpressora.Value;
            dynamic marcaCustomImpressora = formulario.marcaCustomImpressora.Value;
            dynamic modeloCustomImpressora = formulario.modeloCustomImpressora.Value;

            // For a known brand id, the catalog name replaces any custom brand text, so
            // OutrosMarca holds a name whichever option was picked.
            if (!string.IsNullOrWhiteSpace(marcaImpressora) && !EhOutrosOuNaoInformado(Convert.ToInt32(marcaImpressora)))
            {
                marcaCustomImpressora = servicoConfiguracao.ObterMarcaDeImpressoraPorId(Convert.ToInt32(marcaImpressora)).Nome;
            }

            // A model lookup needs both ids, because the service resolves a model only within its
            // brand.
            if (!string.IsNullOrWhiteSpace(marcaImpressora) && !string.IsNullOrWhiteSpace(modeloImpressora) && !EhOutrosOuNaoInformado(Convert.ToInt32(modeloImpressora)))
            {
                modeloCustomImpressora = servicoConfiguracao.ObterModeloDeImpressoraPorId(Convert.ToInt32(marcaImpressora), Convert.ToInt32(modeloImpressora)).Nome;
            }

            dynamic caracteresPorLinha = formulario.caracteresPorLinha.Value;
            dynamic proxyAtivo = formulario.proxyAtivo.Value;
            dynamic enderecoServidorProxy = formulario.enderecoServidorProxy.Value;
            dynamic usuarioProxy = formulario.usuarioProxy.Value;
            dynamic senhaProxy = formulario.senhaProxy.Value;

            ConfiguracaoModel configuracao = new ConfiguracaoModel();

            // Blank text becomes null, and other text goes through Convert.ToInt32, so "3" gives 3
            // and a non-numeric value throws FormatException.
            configuracao.Serie = string.IsNullOrWhiteSpace(serie) ? ((int?)null) : Convert.ToInt32(serie);
            configuracao.ProximoNumero = string.IsNullOrWhiteSpace(proximoNumero) ? ((int?)null) : Convert.ToInt32(proximoNumero);
            configuracao.IdCsc = idCsc;
            configuracao.Csc = ((string)csc).Trim();
            configuracao.TipoAmbiente = string.IsNullOrWhiteSpace(tipoAmbiente) ? ((int?)null) : Convert.ToInt32(tipoAmbiente);
            configuracao.QuantidadeDiasHistoricoBackup = string.IsNullOrWhiteSpace(quantidadeDiasHistoricoBackup) ? ((int?)null) : Convert.ToInt32(quantidadeDiasHistoricoBackup);
            configuracao.SenhaCertificado = senhaCertificado;

            // Marca and Modelo fall back to 0 when blank. EhImpressoraSerial is true only for the
            // exact string "true", so "True" gives false.
            configuracao.ConfiguracaoImpressora = new ConfiguracaoImpressoraDadosModel
            {
                FormaImpressao = string.IsNullOrWhiteSpace(formaImpressao) ? ((int?)null) : Convert.ToInt32(formaImpressao),
                EhImpressoraSerial = ehImpressoraSerial == "true",
                Porta = ((string)porta).TamanhoTruncado(6),
                ImpressoraSelecionada = impressoraSelecionada,
                CaracteresPorLinha = string.IsNullOrWhiteSpace(caracteresPorLinha) ? ((int?)null) : Convert.ToInt32(caracteresPorLinha),
                Marca = string.IsNullOrWhiteSpace(marcaImpressora) ? 0 : Convert.ToInt32(marcaImpressora),
                Modelo = string.IsNullOrWhiteSpace(modeloImpressora) ? 0 : Convert.ToInt32(modeloImpressora),
                OutrosMarca = marcaCustomImpressora,
                OutrosModelo = modeloCustomImpressora
            };

            // Ativo follows the same exact "true" comparison, and the address and credentials are
            // copied from the form unchanged.
            configuracao.ConfiguracaoProxy = new ConfiguracaoProxyModel
            {
                Ativo = proxyAtivo == "true",
                EnderecoServidor = enderecoServidorProxy,
                Usuario = usuarioProxy,
                Senha = senhaProxy
            };

            // Runs after the printer model exists, so the remaining form fields can be applied to
            // it before validation.
            ConfiguracaoAvancadaImpressora(configuracao.ConfiguracaoImpressora, formulario);

            ModelValidationResult validationResult = null;
            // Receives the raw form value rather than the parsed int, and it runs before the model
            // is validated.
            servicoConfiguracao.ValidarMudancaAmbienteEmissao(tipoAmbiente);
            validationResult = this.ValidarModel(configuracao);

            if (validationResult.IsValid)
            {
                // FirstOrDefault yields null when no file was uploaded, and that null is passed to
                // the save.
                var certificado = Request.Files.FirstOrDefault();
                servicoConfiguracao.SalvarConfiguracao(configuracao, certificado);
            }

            // An invalid result reaches the caller without any save having been attempted.
            return validationResult;
        }
    }
}
