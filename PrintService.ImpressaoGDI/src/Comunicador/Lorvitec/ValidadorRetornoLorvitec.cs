/*
 * Turns the integer status returned by the printer DLL exports into a RespostaComando. Zero
 * becomes success, and each known negative code becomes a specific Belririx error labelled with
 * the command type. The class holds no state, so ProtocoloLorvitec uses one instance for every
 * command.
 */
using Belririx.Core.Erro;
using PrintService.Dominio.Impressora;

namespace PrintService.ImpressaoGDI.Comunicador.Lorvitec
{
    public class ValidadorRetornoLorvitec
    {
        /// <summary>
        /// Status codes the exports return. Zero means success, and each negative value selects one
        /// error branch in Validar.
        /// </summary>
        private const int PARAMETRO_INVALIDO = -1;
        private const int MEMORIA_INSUFICIENTE = -2;
        private const int MODELO_NAO_SUPORTA_FUNCAO = -3;
        private const int IDENTIFICADOR_INVALIDO = -6;
        private const int NOME_MODELO_INVALIDO = -8;
        private const int MEMORIA_INSUFICIENTE_IMAGEM = -9;
        private const int ERRO_NO_TAMANHO_DA_IMAGEM = -25;
        private const int ERRO_PORTA_COMUNICACAO_FECHADA = -309;
        private const int ERRO_AO_ABRIR_PORTA = -311;
        private const int ERRO_AO_TRANSMITIR = -321;
        private const int ERRO_TIMEOUT_DURANTE_TRANSMISSAO = -322;
        private const int SUCESSO = 0;

        /// <summary>
        /// Only PARAMETRO_INVALIDO and unknown codes put the parametros text into the error; the
        /// other branches carry just the command name. Related codes share a branch: -2 and -9 both
        /// give insufficient memory, and -321 and -322 both give a communication error.
        /// </summary>
        public RespostaComando Validar(int retorno, TipoComando tipoComando, string parametros)
        {
            switch (retorno)
            {
                case SUCESSO:
                    return RespostaComando.Sucesso();
                    
                case PARAMETRO_INVALIDO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(tipoComando.ToString(), parametros));
                    
                case MEMORIA_INSUFICIENTE:
                case MEMORIA_INSUFICIENTE_IMAGEM:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraMemoriaInsuficiente(tipoComando.ToString()));

                case MODELO_NAO_SUPORTA_FUNCAO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraNaoSuportaFuncao(tipoComando.ToString()));

                case IDENTIFICADOR_INVALIDO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraIdentificadorInvalido(tipoComando.ToString()));

                case NOME_MODELO_INVALIDO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraModeloInvalido(tipoComando.ToString()));

                case ERRO_NO_TAMANHO_DA_IMAGEM:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroTamanhoDaImagem(tipoComando.ToString()));

                case ERRO_PORTA_COMUNICACAO_FECHADA:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraPortaComunicacaoEstaFechada(tipoComando.ToString()));

                case ERRO_AO_ABRIR_PORTA:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroAbrirPortaDeComunicacaoImpressora(tipoComando.ToString()));

                case ERRO_AO_TRANSMITIR:
                case ERRO_TIMEOUT_DURANTE_TRANSMISSAO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroDeComunicacao(tipoComando.ToString()));

                // Any code not listed, e.g. -4 or a positive value, becomes an unexpected error
                // that keeps the parameter text for diagnosis.
                default:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(tipoComando.ToString(), parametros));
            }
        }
    }
}
