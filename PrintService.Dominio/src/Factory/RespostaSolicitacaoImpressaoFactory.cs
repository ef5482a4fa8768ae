/*
 * Turns the outcome of one print request into a RespostaSolicitacaoImpressao. Both methods copy
 * the entity's Identificacao into NomeDocumento and leave NomeImpressora null, so the response
 * names the request but not the printer. Only the failure path carries a message.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Enum;
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Dominio.Factory
{
    /// <summary>
    /// Factory criada para as regras de respostas das solicitações de impressão.
    /// </summary>
    public static class RespostaSolicitacaoImpressaoFactory
    {
        /// <summary>
        /// Construir resposta para caso de sucesso de acordo com o objeto de impressão entrada.
        /// </summary>
        /// <param name="objetoImpressao">Objeto de impressão com sucesso.</param>
        /// <returns>Retorna a resposta, informando que a solicitação de impressão foi com sucesso em impresso.</returns>
        public static RespostaSolicitacaoImpressao RespostasImpressaoSucesso(EntidadeImpressao objetoImpressao)
        {
            // A success response has no message, so Mensagem stays null.
            return new RespostaSolicitacaoImpressao(null, objetoImpressao.Identificacao, StatusSolicitacao.Sucesso);
        }

        /// <summary>
        /// Construir resposta para caso de falha de acordo com o cabeçalho da impressão e com uma mensagem personalizada.
        /// </summary>
        /// <param name="entidadeImpressao">Cabeçalho da solicitação da impressão.</param>
        /// <param name="mensagem">Mensagem de retorno.</param>
        /// <returns>Retorna a resposta, informando que a solicitação de impressão foi com falha.</returns>
        public static RespostaSolicitacaoImpressao RespostasImpressaoFalha(EntidadeImpressao entidadeImpressao, string mensagem)
        {
            // A null entidadeImpressao throws NullReferenceException before any response is built.
            // The message is stored as given, including null.
            return new RespostaSolicitacaoImpressao(null, entidadeImpressao.Identificacao, StatusSolicitacao.Falha, mensagem);
        }
    }    
}
