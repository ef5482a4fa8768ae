/*
 * Translates integer return codes from the Bematech printer library into RespostaComando results,
 * where 1 is success and any other value becomes an error built by ErroBelririxCommonsFactory.
 * Each public method handles one command and checks codes in a fixed order: communication failure
 * (0) first where it is handled, then the command's own codes, then a catch-all for anything not
 * equal to 1. The command name and some context, such as the image path or the numeric argument as
 * text, go into the error, so the caller can see which call failed and with what input. The class
 * holds no state.
 */
using Belririx.Core.Erro;
using PrintService.Dominio.Impressora;

namespace PrintService.ImpressaoGDI.Comunicador.Bematech
{
    public class ValidadorRetornoBematech
    {
        #region Constantes

        /// <summary>
        /// Only the image validator maps -4; every other method sends it to its unexpected-error
        /// branch.
        /// </summary>
        private const int ERRO_PARAMETROS_INVALIDOS_AO_IMPRIMIR_IMAGEM = -4;
        private const int ERRO_DE_LEITURA_DO_ARQUIVO = -3;
        /// <summary>
        /// ERRO_PARAMETROS_INVALIDOS and ERRO_ARQUIVO_INEXISTENTE share -2, so the meaning depends
        /// on the method: the image validator reads -2 as a missing file, and the others read it as
        /// invalid parameters.
        /// </summary>
        private const int ERRO_PARAMETROS_INVALIDOS = -2;
        private const int ERRO_ARQUIVO_INEXISTENTE = -2;
        private const int ERRO_DE_EXECUCAO = -1;
        /// <summary>
        /// Most methods treat 0 as a communication failure.
        /// ValidarRetornoConfigurarModeloImpressora folds it into its unexpected-error branch, and
        /// ValidarRetornoIniciarPorta into its port-opening error.
        /// </summary>
        private const int ERRO_DE_COMUNICACAO = 0;
        private const int SUCESSO = 1;

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Used when a command has no codes of its own. 0 is a communication error, any value other
        /// than 1 (for example -1 or -2) is an unexpected error carrying comando and
        /// conteudoComando, and 1 is success.
        /// </summary>
        public RespostaComando ValidarRetornoGenerico(int retorno, string comando, string conteudoComando = "")
        {
            if (retorno == ERRO_DE_COMUNICACAO)
            {
                return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao(comando));
            }
            if (retorno != SUCESSO)
            {
                return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(comando, conteudoComando));
            }
            return RespostaComando.Sucesso();
        }

        public RespostaComando ValidarRetornoImprimirImagem(int retorno, string caminhoImagem)
        {
            if (retorno == ERRO_DE_COMUNICACAO)
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao(TipoComando.ImprimirImagem.ToString()));
            // Every error below names the command as the text of TipoComando.ImprimirImagem and
            // attaches caminhoImagem, which the communication error above does not carry.
            switch (retorno)
            {
                case ERRO_DE_EXECUCAO:
                    return
                        RespostaComando.Erro(
                            ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeExecucaoDaOperacao(
                                TipoComando.ImprimirImagem.ToString(), caminhoImagem));

                // Here -2 means the image file does not exist, not invalid parameters as in the
                // other validators.
                case ERRO_ARQUIVO_INEXISTENTE:
                    return
                        RespostaComando.Erro(
                            ErroBelririxCommonsFactory.IntegracaoImpressoraErroArquivoInexistente(
                                TipoComando.ImprimirImagem.ToString(), caminhoImagem));

                case ERRO_DE_LEITURA_DO_ARQUIVO:
                    return
                        RespostaComando.Erro(
                            ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaLeituraDoArquivo(
                                TipoComando.ImprimirImagem.ToString(), caminhoImagem));

                case ERRO_PARAMETROS_INVALIDOS_AO_IMPRIMIR_IMAGEM:
                    return
                        RespostaComando.Erro(
                            ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(
                                TipoComando.ImprimirImagem.ToString(), caminhoImagem));

                case SUCESSO:
                    return RespostaComando.Sucesso();

                // Any code not listed, for example -5 or 2, ends here as an unexpected error with
                // the path.
                default:
                    return
                        RespostaComando.Erro(
                            ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(
                                TipoComando.ImprimirImagem.ToString(), caminhoImagem));
            }
        }

        /// <summary>
        /// The size is converted to text only to go into the error message; the communication error
        /// carries just the command name.
        /// </summary>
        public RespostaComando ValidarRetornoConfigurarTamanhoExtrato(int retorno, int tamanho)
        {
            if (retorno == ERRO_DE_COMUNICACAO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao(
                            "ConfigurarTamanhoExtrato"));
            }
            // For example, retorno -2 with tamanho 48 gives an invalid-parameters error for
            // "ConfigurarTamanhoExtrato" with content "48".
            if (retorno == ERRO_PARAMETROS_INVALIDOS)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(
                            "ConfigurarTamanhoExtrato", tamanho.ToString()));
            }
            if (retorno != SUCESSO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(
                            "ConfigurarTamanhoExtrato", tamanho.ToString()));
            }
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// Like the generic validator, but it also separates -1 (execution failure) from -2
        /// (invalid parameters), and both carry conteudo. For example, retorno -1 with conteudo
        /// "123" gives an execution error for comando with "123".
        /// </summary>
        public RespostaComando ValidarRetornoCodigoDeBarras(int retorno, string comando, string conteudo = "")
        {
            if (retorno == ERRO_DE_COMUNICACAO)
            {
                return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao(comando));
            }
            if (retorno == ERRO_DE_EXECUCAO)
            {
                return
                    RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeExecucaoDaOperacao(comando,
                                                                                                                 conteudo));
            }
            if (retorno == ERRO_PARAMETROS_INVALIDOS)
            {
                return
                    RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(comando,
                                                                                                            conteudo));
            }
            if (retorno != SUCESSO)
            {
                return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(comando, conteudo));
            }
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// There is no check for 0 here, so a return of 0 reaches the unexpected-error branch with
        /// the model number as text.
        /// </summary>
        public RespostaComando ValidarRetornoConfigurarModeloImpressora(int retorno, int modeloImpressora)
        {
            if (retorno == ERRO_PARAMETROS_INVALIDOS)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(
                            "ConfigurarModeloImpressora", modeloImpressora.ToString()));
            }
            if (retorno != SUCESSO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(
                            "ConfigurarModeloImpressora", modeloImpressora.ToString()));
            }
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// corteTotal is used only as text inside the error messages.
        /// </summary>
        public RespostaComando ValidarRetornoCortarPapel(int retorno, int corteTotal)
        {
            if (retorno == ERRO_DE_COMUNICACAO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao("CortarPapel"));
            }
            if (retorno == ERRO_PARAMETROS_INVALIDOS)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos("CortarPapel",
                                                                                           corteTotal.ToString()));
            }
            if (retorno != SUCESSO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado("CortarPapel",
                                                                                       corteTotal.ToString()));
            }
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// Any value other than 1, including 0 and negatives, is reported the same way: as a
        /// failure to open the communication port.
        /// </summary>
        public RespostaComando ValidarRetornoIniciarPorta(int retorno)
        {
            if (retorno != SUCESSO)
            {
                return
                    RespostaComando.Erro(
                        ErroBelririxCommonsFactory.IntegracaoImpressoraErroAbrirPortaDeComunicacaoImpressora(
                            "IniciarPorta"));
            }
            return RespostaComando.Sucesso();
        }
        #endregion
    }
}
