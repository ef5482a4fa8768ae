/*
 * Maps return codes from the Sweda library to RespostaComando results through one switch. 1 is
 * success, 0 is a failure to open the communication port, -8 is an error reading the image file,
 * -99 is invalid parameters, and anything else is an unexpected error. Every error names the
 * command from TipoComando; only the -8 case carries extra context, the image path.
 */
using log4net;
using Belririx.Core.Erro;
using PrintService.Dominio.Impressora;

namespace PrintService.ImpressaoGDI.Comunicador.Sweda
{
    public class ValidadorRetornoSweda
    {
        private const int SUCESSO = 1;
        private const int ERRO_AO_ABRIR_PORTA_COMUNICACAO = 0;
        private const int ERRO_AO_ABRIR_IMAGEM = -8;
        private const int PARAMETRO_INVALIDO = -99;

        public RespostaComando Validar(int retorno, TipoComando tipoComando)
        {
            // No path exists for these commands, so a -8 from a text command is reported with an
            // empty path.
            return TratamentoGenerico(retorno, tipoComando, string.Empty);
        }

        public RespostaComando ValidarRetornoImprimirImagem(int retorno, string caminho)
        {
            return TratamentoGenerico(retorno, TipoComando.ImprimirImagem,caminho);
        }

        private RespostaComando TratamentoGenerico(int retorno, TipoComando tipoComando, string caminhoImagem)
        {
            switch (retorno)
            {
                case ERRO_AO_ABRIR_PORTA_COMUNICACAO:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroAbrirPortaDeComunicacaoImpressora(tipoComando.ToString()));

                case SUCESSO:
                    return RespostaComando.Sucesso();

                case ERRO_AO_ABRIR_IMAGEM:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaLeituraDoArquivo(tipoComando.ToString(),
                                                                                                                              caminhoImagem));
                case PARAMETRO_INVALIDO:
                    // The parameter content is always empty, so even for an image call the path
                    // does not appear in this error.
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraParametrosInvalidos(tipoComando.ToString(),
                                                                                                                              string.Empty));

                default:
                    return RespostaComando.Erro(ErroBelririxCommonsFactory.IntegracaoImpressoraErroNaoEsperado(tipoComando.ToString(),
                                                                                                                             string.Empty));
            }
        }
    }
}
