/*
 * Central catalogue of application errors. Each static factory returns a new ErroVarejo with a
 * fixed numeric code, a user-facing message and sometimes a correction hint, grouped into nested
 * classes by area. Callers pass the result to ErroVarejoException, which reads it through
 * ErroVarejo(IErroVarejo, Exception). Codes are unique across the whole class but are not laid out
 * by nesting: Login holds 80004 and 80005, and Sincronizacao holds 80007, inside the range
 * otherwise used by ConfiguracaoPDV. A new code must therefore be checked against every group.
 * Each call builds a fresh object, so no instance is shared between errors.
 */
using Belririx.Core.Erro;
using System;

namespace Varejo.Core.Excecoes
{
    public class ErrosVarejo
    {
        /// <summary>
        /// A null mensagem falls back to the text "Erro genérico" under code 80001.
        /// </summary>
        public static IErroVarejo ErroGenerico(string mensagem = null)
        {
            return new ErroVarejo(80001, mensagem ?? "Erro genérico");
        }

        /// <summary>
        /// Passes mensagem through unchanged, so a null gives an error with a null message. Code
        /// 80900 sits apart from every other group.
        /// </summary>
        public static IErroVarejo EnvioEmail(string mensagem)
        {
            return new ErroVarejo(80900, mensagem);
        }

        /// <summary>
        /// Internal bridge used by ErroVarejoException. It copies code, message and correction into
        /// the base system-error type and attaches excecao, which may be null.
        /// </summary>
        internal static IErroSistemaBelririx ErroVarejo(IErroVarejo erroVarejo, Exception excecao)
        {
            return new ErroSistemaBelririx(erroVarejo.Codigo, erroVarejo.Mensagem, erroVarejo.Correcao, excecao);
        }

        /// <summary>
        /// Configuration errors. The Inexistente region covers missing data (80002, 80003, 80006),
        /// and Inválido covers rejected changes (80008 to 80017).
        /// </summary>
        public class ConfiguracaoPDV
        {

            #region Inexistente

            public static IErroVarejo Inexistente()
            {
                return new ErroVarejo(80002, "Não é possível alterar a configuração pois não existe uma configuração ativa");
            }

            public static IErroVarejo InterfaceVendaInexistente(long idInterfaceVenda)
            {
                // The id is quoted as given, for example 42 prints as '42'.
                return new ErroVarejo(80003, string.Format("Não existe uma interface de venda com o identificador '{0}'", idInterfaceVenda));
            }

            public static IErroVarejo ConfiguracaoBancoInvalida(string stringConexao)
            {
                // The whole connection string is placed in the message text exactly as received.
                return new ErroVarejo(80006, $"Erro no teste de conexão com o banco de dados usando a seguinte configuração: {stringConexao}");
            }

            #endregion

            #region Inválido

            public static IErroVarejo ConfiguracaoJaExistente()
            {
                return new ErroVarejo(80008, "Não é possível inserir uma nova configuração, porque já existe uma configuração cadastrada");
            }

            public static IErroVarejo CertificadoDigitalInexistente()
            {
                // One of the entries with correction text. ErroVarejoException carries that text,
                // but the short ErroSistemaVarejo constructors drop it.
                return new ErroVarejo(80009, "O Certificado Digital não foi configurado", "Para concluir esta operação, você deve primeiro cadastrar o certificado digital nas configurações do sistema");
            }

            public static IErroVarejo ErroAoAtualizarTipoGeracaoCodigoProduto()
            {
                return new ErroVarejo(80010, "Não é possível atualizar o 'Tipo de Geração de Código de Produto' porque o mesmo já foi definido");
            }

            public static IErroVarejo CertificadoDigitalComExtensaoNaoPermitida()
            {
                return new ErroVarejo(80011, "Certificado Digital com extensão de arquivo não permitida", "O arquivo deve ter a extensão: '.pfx'");
            }

            public static IErroVarejo CnpjCertificadoDigitalDifereCnpjEmpresa()
            {
                return new ErroVarejo(80012, "O CNPJ do certificado digital difere do CNPJ cadastrado para a empresa", "Selecione um certificado da empresa cadastrada");
            }

            /// <summary>
            /// Raised by TestadorConexaoSmtp for every SMTP failure other than
            /// MustIssueStartTlsFirst.
            /// </summary>
            public static IErroVarejo NaoFoiPossivelLocalizarServidorSmtp()
            {
                return new ErroVarejo(80013, "Não foi possível localizar o servidor SMTP", "Informe o servidor SMTP correto");
            }

            public static IErroVarejo CredenciaisSmtpInvalidas()
            {
                // Raised by TestadorConexaoSmtp only when the SMTP status is
                // MustIssueStartTlsFirst.
                return new ErroVarejo(80014, "Não foi possível fazer login no servidor SMTP com as credenciais informadas", "Informe as credenciais corretas do servidor SMTP");
            }

            public static IErroVarejo SenhaInvalidaParaCertificadoDigital()
            {
                return new ErroVarejo(80015, "A senha informada para este certificado está incorreta", "Informe a senha correta para o certificado digital");
            }

            public static IErroVarejo CertificadoDigitalInconsistente()
            {
                // Message only, with no correction text; the guidance is inside the message
                // itself.
                return new ErroVarejo(80016, "Certificado digital com problema. Para validar sua consistência acesse: https://www.receita.fazenda.gov.br/Aplicacoes/SSL/ATBHE/Assinadoc/ValidadorAssinaturas.app/valida.aspx");
            }

            public static IErroVarejo ExistemVendasEmitidasEmProducao()
            {
                return new ErroVarejo(80017, "Não é possível mudar para o ambiente de testes, existem vendas emitidas em produção");
            }

            #endregion
        }

        public class Login
        {
            #region Inexistente

            /// <summary>
            /// Usuário no é econtrado
            /// </summary>
            /// <returns></returns>
            public static IErroVarejo InformacoesLoginInvalidas()
            {
                // A single message covers both user and password, so it does not say which one
                // failed.
                return new ErroVarejo(80004, "Usuário e/ou senha inválidos");
            }

            public static IErroVarejo UsuarioSemGrupoConfigurado()
            {
                return new ErroVarejo(80005, "O usuário não possui um grupo de permissão configurado", "Um grupo de usuário deve ser associado ao usuário");
            }
            #endregion
        }

        public class Sincronizacao
        {
            #region Sincronização
            /// <summary>
            /// Code 80007 is grouped alone, and the message tells the user to check the Internet
            /// connection.
            /// </summary>
            public static IErroVarejo ErroAoRecuperarDataEHoraBrasilia()
            {
                return new ErroVarejo(80007, "Não foi possível obter a data e hora de Brasília. Verifique sua conexão com a Internet e tente novamente.");
            }
            #endregion
        }

        /// <summary>
        /// Invoice errors in two groups: EmissaoNota for issuing and closing a sale (80020 to
        /// 80032), and SituacaoNotaEmitida for status lookups (80050 to 80053).
        /// </summary>
        public class Nota
        {

            public class EmissaoNota
            {
                public static IErroVarejo ErroEmissaoNotaConsumidor()
                {
                    return new ErroVarejo(80020, $"Ocorreu um erro ao emitir a nota fiscal do consumidor");
                }

                public static IErroVarejo CodigoErroAgenteNaEmissaoDeNota(string mensagem)
                {
                    // The agent's text becomes the error message unchanged, so whatever it
                    // returns, null included, is shown as is.
                    return new ErroVarejo(80021, mensagem);
                }

                public static IErroVarejo ErroBuscarDadosNota()
                {
                    return new ErroVarejo(80022, "Não foi possível recuperar os dados da nota fiscal do consumidor");
                }

                public static IErroVarejo TentativaAbandonarVendaComNotaEmitida()
                {
                    return new ErroVarejo(80025, "Não é permitido abandonar uma venda que já tenha uma nota de consumidor emitida");
                }

                public static IErroVarejo TentativaConcluirVendaNaoFinalizada()
                {
                    // The messages from 80026 to 80031 describe preconditions for closing a sale:
                    // finalization before conclusion, at least one item, at least one payment, and
                    // payments totalling the sale value.
                    return new ErroVarejo(80026, "Não é permitido concluir uma venda que não tenha sido finalizada", "Finalize a venda antes de tentar concluí-la");
                }

                public static IErroVarejo TentativaAbandonarVendaNaoFinalizada()
                {
                    return new ErroVarejo(80027, "Não é permitido abandonar uma venda que não tenha sido finalizada");
                }

                public static IErroVarejo ExistemVendasPendentesDeAcaoDoUsuario()
                {
                    return new ErroVarejo(80028, "Não é possível iniciar uma nova venda porque existe uma venda pendente de correção", "É possível corrigir a venda através da listagem de vendas");
                }

                public static IErroVarejo FinalizacaoDeVendaSemItens()
                {
                    return new ErroVarejo(80029, "Não é permitido finalizar uma venda sem produtos", "Selecione os produtos que estão sendo vendidos");
                }

                public static IErroVarejo FinalizacaoDeVendaSemPagamentos()
                {
                    return new ErroVarejo(80030, "Não é permitido finalizar uma venda sem pagamentos", "Informe os pagamentos da venda");
                }

                public static IErroVarejo ValorTotalDaVendaDifereDoValorTotalDePagamentos()
                {
                    return new ErroVarejo(80031, "O valor total da venda é diferente do valor total de pagamentos", "Informe os pagamentos até zerar o saldo da venda");
                }

                public static IErroVarejo FinalizandoVendaPelaSegundaVez()
                {
                    // Message for a second finalization request while the sale is already being
                    // issued.
                    return new ErroVarejo(80032, "A venda já está em processo de emissão");
                }
            }

            public class SituacaoNotaEmitida
            {
                public static IErroVarejo ConsultaAgenteRetornouErro(string mensagem)
                {
                    // The same pass-through as CodigoErroAgenteNaEmissaoDeNota, but under 80050,
                    // for errors returned by a status query.
                    return new ErroVarejo(80050, mensagem);
                }

                public static IErroVarejo ConsultaAgenteRetornouNotaDenegada()
                {
                    return new ErroVarejo(80051, "Nota fiscal denegada");
                }

                public static IErroVarejo ConsultaAgenteRetornouNotaSemValor()
                {
                    return new ErroVarejo(80052, "Nota fiscal sem valor");
                }

                public static IErroVarejo ConsultaAgenteRetornouNotaEmProcessamento()
                {
                    return new ErroVarejo(80053, "Nota fiscal em processamento. Tente novamente em alguns instantes");
                }
            }
        }

        /// <summary>
        /// Authentication errors open the 801xx range, which continues in Permissoes.
        /// </summary>
        public class Autenticacao
        {

            #region Erros de Autenticação
            /// <summary>
            /// Quando o usuario não está logado
            /// </summary>
            /// <returns></returns>
            public static IErroVarejo UsuarioNaoAutenticado()
            {
                return new ErroVarejo(80100, "O usuário não está autenticado");
            }


            /// <summary>
            /// Erro quando o usuário do gerente colocar senha errada
            /// </summary>
            /// <returns></returns>
            public static IErroVarejo CredenciaisGerenteIncorretas()
            {
                return new ErroVarejo(80101, "Usuário e/ou senha do gerente inválidos");
            }

            #endregion
        }

        public class Permissoes
        {

            #region Erros de Permissões

            /// <summary>
            /// Quando o usuário não possui as pemissões necessárias
            /// </summary>
            /// <param name="descricaoPermissoesFaltantes"></param>
            /// <returns></returns>
            public static IErroVarejo UsuarioLogadoNaoPossuiPermissao(string descricaoPermissoesFaltantes)
            {
                // descricaoPermissoesFaltantes is inserted after the colon as given; a null prints
                // nothing there.
                return new ErroVarejo(80102, $"O usuário logado não possui permissão para executar as seguintes ações: {descricaoPermissoesFaltantes}");
            }

            public static IErroVarejo UsuarioGerenteNaoPossuiPermissao(string descricaoPermissoesFaltantes)
            {
                // Same text shape as 80102, but it refers to the user whose credentials were
                // entered rather than the logged-in user.
                return new ErroVarejo(80103, $"O usuário informado não possui permissão para executar as seguintes ações: {descricaoPermissoesFaltantes}");
            }

            public static IErroVarejo UsuarioSemPermissoesConfiguradas()
            {
                // The message is the identifier text itself, not a sentence.
                return new ErroVarejo(80104, "UsuarioSemPermissoesConfiguradas");
            }

            #endregion
        }

        /// <summary>
        /// Sales errors. ConsumidorNaoEncontrado uses 80300, while the nested Pagamentos group uses
        /// 80200 to 80205.
        /// </summary>
        public class Vendas
        {

            public static IErroVarejo ConsumidorNaoEncontrado(long idConsumidor)
            {
                return new ErroVarejo(80300, $"Nenhum consumidor encontrado com o id {idConsumidor}");
            }

            public class Pagamentos
            {
                #region Pagamento de Venda

                public static IErroVarejo DescontoPercentualExcedeValorRestante()
                {
                    // 80200 and 80205 differ only in whether the discount is given as a
                    // percentage.
                    return new ErroVarejo(80200, "Desconto percentual excede o valor restante para pagamento");
                }

                public static IErroVarejo AdicionarPagamentoParaVendaSemValorRestante()
                {
                    return new ErroVarejo(80201, "Não foi possível adicionar pagamento porque a venda não tem valor restante a ser pago");
                }

                public static IErroVarejo PagamentoEmCartaoOuChequeExcedeValorTotalDaVenda()
                {
                    // The message covers every payment other than cash, which implies cash alone
                    // may exceed the remaining value.
                    return new ErroVarejo(80202, "Pagamento diferente de Dinheiro não pode exceder o valor total da venda ou o valor restante");
                }

                public static IErroVarejo DescontoExcedeLimitePermitidoParaUsuario()
                {
                    // 80203 and 80204 concern the user's discount rights, separate from the value
                    // checks in 80200 and 80205.
                    return new ErroVarejo(80203, "Desconto excede o valor permitido para o usuário");
                }

                public static IErroVarejo UsuarioNaoPodeAplicarDesconto()
                {
                    return new ErroVarejo(80204, "O usuário não pode aplicar desconto");
                }

                public static IErroVarejo DescontoExcedeValorRestante()
                {
                    return new ErroVarejo(80205, "Desconto excede o valor restante para pagamento");
                }

                #endregion
            }
        }

        public class Barramento
        {

            public static IErroVarejo FalhaAoAutenticarInstalacao()
            {
                // One error covers user, password and CNPJ together, without saying which one
                // failed.
                return new ErroVarejo(80400, "O usuário, senha ou CNPJ informado é inválido");
            }
        }

        public class CalculoICMS
        {

            public static IErroVarejo AliquotaICMSNaoEncontrada(int codigoEstado)
            {
                // codigoEstado is printed as a number, not as a state name.
                return new ErroVarejo(80500, $"Alíquota de ICMS não encontrada para o estado {codigoEstado}");
            }
        }

        public class Importacao
        {
            public static IErroVarejo ArquivoComExtensaoInvalida(string extensao)
            {
                // extensao is quoted as passed, and the message names .txt as the expected type.
                return new ErroVarejo(80600, $"Arquivo com extensão não suportada '{extensao}', aguardada extensão do tipo: '.txt'");
            }

            public static IErroVarejo ArquivoComFormatoInvalido(string entidade)
            {
                // entidade appears in the correction text, for example Produto gives
                // "...importação de Produto".
                return new ErroVarejo(80601, "Arquivo com formato inválido", $"Siga o formato do arquivo modelo de importação de {entidade}");
            }

            public class Produto
            {
                public static IErroVarejo ProdutoSemDescricao()
                {
                    return new ErroVarejo(80610, "Produto sem Descrição", "Informe a descrição do produto");
                }

                public static IErroVarejo TransacaoVarejoNaoEncontrada(string transacaoVarejo, string codigo)
                {
                    // A null, empty or whitespace transacaoVarejo prints as "vazia", so the quotes
                    // are never empty. codigo is printed as given.
                    return new ErroVarejo(80611, $"Não foi encontrada abreviatura de transação de varejo '{(String.IsNullOrWhiteSpace(transacaoVarejo) ? "vazia" : transacaoVarejo)}' utilizada no produto de código {codigo}");
                }

                public static IErroVarejo OrigemMercadoriaInexistente(string origemMercadoria, string codigo)
                {
                    return new ErroVarejo(80612, $"Não foi encontrada origem de mercadoria: '{origemMercadoria}' utilizada no produto de código: {codigo}");
                }

                public static IErroVarejo FormatoArquivoInvalido(int numeroLinha)
                {
                    // numeroLinha is printed as supplied; this code does not fix whether counting
                    // starts at zero or one.
                    return new ErroVarejo(80613, $"Ocorreu um erro ao processar o arquivo, número inválido de separadores na linha: {numeroLinha}");
                }

                public static IErroVarejo GeracaoCodigoNaoConfigurada()
                {
                    // The counterpart of 80010: this message says the generation type is not yet
                    // defined, while 80010 says it is already defined.
                    return new ErroVarejo(80614, "Tipo de geração de código de Produto ainda não foi definida", "Definir tipo de geração do código de Produto");
                }



            }
        }
    }
}
