/*
 * The full point-of-sale configuration form. It holds fiscal numbering (Serie, ProximoNumero,
 * IdCsc, Csc), the emission environment, certificate data, the printer and proxy sub-models, and
 * the lists of COM ports and printers offered for selection. Data annotations cover the simple
 * fields. Validate adds cross-field rules that run only for Carne printing and for an active
 * proxy. Validate also trims ConfiguracaoImpressora.Porta in place, so running validation changes
 * the nested model.
 */
using PontoDeVenda.Dominio.Impressao;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Varejo.Core.Ambiente;
using PontoDeVenda.Dominio.Configuracoes.Enums;

namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoModel : IValidatableObject
    {
        /// <summary>
        /// A member-name array shared by every printer-related error, so those errors all attach to
        /// the same field name.
        /// </summary>
        private readonly string[] erroImpressora = { "Impressora" };

        public long? Id { get; set; }

        [Required(ErrorMessage = "É obrigatório informar a Série.")]
        [Range(1, 999, ErrorMessage = "A Série deve estar dentro do intervalo de um (1) à novecentos e noventa e nove (999).")]
        public int? Serie { get; set; }

        [Range(1, 999999999)]
        [Required(ErrorMessage = "É obrigatório informar o 'Próximo Número'.")]
        public int? ProximoNumero { get; set; }

        [Required(ErrorMessage = "É obrigatório informar o 'Identificador do CSC'.", AllowEmptyStrings = false)]
        public string IdCsc { get; set; }

        [Required(ErrorMessage = "É obrigatório informar o 'CSC'.", AllowEmptyStrings = false)]
        public string Csc { get; set; }

        [Required(ErrorMessage = "É obrigatório informar o Ambiente de Execução.")]
        public int? TipoAmbiente { get; set; }

        /// <summary>
        /// An unchecked cast that is null when TipoAmbiente is null.
        /// </summary>
        public AmbienteEmissao? TipoAmbienteEnum => (AmbienteEmissao?) TipoAmbiente;

        public ConfiguracaoImpressoraDadosModel ConfiguracaoImpressora { get; set; }

        public ConfiguracaoProxyModel ConfiguracaoProxy { get; set; }
        public TipoGeracaoCodigoProduto? TipoGeracaoCodigoProduto { get; set; }
        public decimal? OffsetMilissegundosEmRelacaoBrasilia { get; set; }
        public int? QuantidadeDiasHistoricoBackup { get; set; }

        [StringLength(255, ErrorMessage = "A Senha do Certificado Digital não pode conter mais do que duzentos e cinqueta e cinco (255) caracteres.")]
        public string SenhaCertificado { get; set; }

        public string NomeArquivoCertificado { get; set; }

        public DateTime? DataExpiracaoCertificado { get; set; }

        public IList<string> PortasCOM { get; set; }

        public IList<string> ImpressorasDisponiveis { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The printer rules apply only when the print form is Carne. If ConfiguracaoImpressora
            // is null or uses another form, none of the printer checks below run.
            if (ConfiguracaoImpressora != null && ConfiguracaoImpressora.FormaImpressaoEnum == FormaImpressao.Carne)
            {
                // A serial printer needs a port, and any other printer needs a selected printer
                // name. Both branches then go through the same brand and model checks.
                if (ConfiguracaoImpressora.EhImpressoraSerial)
                {
                    if (string.IsNullOrWhiteSpace(ConfiguracaoImpressora.Porta))
                        yield return new ValidationResult("É obrigatório informar a 'Porta'.", new[] { "Porta" });
                    else
                    {
                        // The port is trimmed and the result is stored back on the nested model
                        // before its length is measured. For example, "  COM3 " becomes "COM3",
                        // which has 4 characters and is accepted.
                        ConfiguracaoImpressora.Porta = ConfiguracaoImpressora.Porta ?? string.Empty;
                        ConfiguracaoImpressora.Porta = ConfiguracaoImpressora.Porta.Trim();
                        // The length is measured after trimming and must be from 1 to 6. "COM12"
                        // (5 characters) passes, and "/dev/ttyS0" (10 characters) fails.
                        if (ConfiguracaoImpressora.FormaImpressaoEnum != FormaImpressao.NotaFiscalConsumidor && !(ConfiguracaoImpressora.Porta.Length >= 1 && ConfiguracaoImpressora.Porta.Length <= 6))
                            yield return new ValidationResult("A 'Porta de Impressão' deve ter entre um (1) e seis (6) caracteres.", new[] { string.Empty });
                    }
                }
                else if (string.IsNullOrWhiteSpace(ConfiguracaoImpressora.ImpressoraSelecionada))
                    yield return new ValidationResult("É obrigatório informar a 'Impressora'.", erroImpressora);

                // A value of zero means no brand or no model was chosen.
                if (ConfiguracaoImpressora.Marca == 0 || ConfiguracaoImpressora.Modelo == 0)
                    yield return new ValidationResult("Deve ser informado uma Marca e um Modelo para sua impressora.", erroImpressora);

                // Going by the message, value 1 is the "Outros" choice, which then requires the
                // free-text brand. The next check applies the same rule to Modelo and
                // OutrosModelo.
                if (ConfiguracaoImpressora.Marca == 1 && string.IsNullOrWhiteSpace(ConfiguracaoImpressora.OutrosMarca))
                    yield return new ValidationResult("Quando selecionado a Marca \"Outros\" deve ser informada a marca desejada.", erroImpressora);

                if (ConfiguracaoImpressora.Modelo == 1 && string.IsNullOrWhiteSpace(ConfiguracaoImpressora.OutrosModelo))
                    yield return new ValidationResult("Quando selecionado o Modelo \"Outros\" deve ser informada o modelo desejada.", erroImpressora);
            }

            // Proxy fields are checked only while a proxy is active. The yield break ends the
            // sequence here, but printer errors already yielded are kept.
            if (ConfiguracaoProxy == null || !ConfiguracaoProxy.Ativo)
                yield break;
            // Proxy errors carry an empty member name instead of a specific field.
            if (string.IsNullOrWhiteSpace(ConfiguracaoProxy.EnderecoServidor))
                yield return new ValidationResult(" 'Endereço do servidor de Proxy' é obrigatório.", new[] { string.Empty });

            if (string.IsNullOrWhiteSpace(ConfiguracaoProxy.Usuario))
                yield return new ValidationResult("O 'Usuário do proxy' é obrigatório.", new[] { string.Empty });

            if (string.IsNullOrWhiteSpace(ConfiguracaoProxy.Senha))
                yield return new ValidationResult("A 'Senha do proxy' é obrigatória.", new[] { string.Empty });
        }
    }
}
