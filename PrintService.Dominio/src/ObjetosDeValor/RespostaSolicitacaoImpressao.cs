/*
 * Carries the result of processing one queued print request: printer name, document name, status
 * and an optional message. Every property has a public setter and there is an empty constructor,
 * so the object can be built empty and filled later. The four-argument constructor chains to the
 * three-argument one, then sets the message.
 */
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Essa classe deve conter as informações de retorno após serem processadas as solicitações de impressão na fila.
    /// <para>
    /// Status do processo de impressão, que pode ser: sucesso ou falha.
    /// </para>
    /// </summary>
    public class RespostaSolicitacaoImpressao
    {
        ///<summary>
        /// Informação adicional, que poderá ser usada no retorno em casos de falha ou exceção.
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        /// Impressora a qual se refere ao retorno do processamento de impressão.
        /// </summary>
        public string NomeImpressora { get; set; }

        /// <summary>
        /// Nome do documento a qual se refere ao retorno do processamento de impressão.
        /// </summary>
        public string NomeDocumento { get; set; }

        /// <summary>
        /// Status do processamento da solicitação, que pode ser desde falha ou sucesso.
        /// </summary>
        public StatusSolicitacao StatusSolicitacao { get; set; }

        /// <summary>
        /// Leaves every property at its default: the strings are null and StatusSolicitacao holds
        /// the enum's zero value.
        /// </summary>
        public RespostaSolicitacaoImpressao()
        {
            
        }

        /// <summary>
        /// Indicar o nome da impressora e o nome do documento que representara a solicitação de impressão após realizar o seu processamento.
        /// </summary>
        /// <param name="nomeImpressora">Nome da impressora.</param>
        /// <param name="nomeDocumento">Nome do documento.</param>
        /// <param name="statusSolicitacao">Status do processamento da solicitação.</param>
        public RespostaSolicitacaoImpressao(string nomeImpressora, string nomeDocumento, StatusSolicitacao statusSolicitacao)
        {
            // Values are stored as given, with no null or empty checks.
            NomeImpressora = nomeImpressora;
            NomeDocumento = nomeDocumento;
            StatusSolicitacao = statusSolicitacao;
        }

        /// <summary>
        /// Indicar o nome da impressora e o nome do documento que representara a solicitação de impressão após realizar o seu processamento.
        /// Nesse caso sendo uma solicitação que teve falha, ou caso seja sucesso, mas que a informação é tão importante que tenha que ser repassada.
        /// </summary>
        /// <param name="nomeImpressora">Nome da impressora.</param>
        /// <param name="nomeDocumento">Nome do documento.</param>
        /// <param name="statusSolicitacao">Status do processamento da solicitação.</param>
        /// <param name="mensagem">Informação adicional da solicitação.</param>
        public RespostaSolicitacaoImpressao(string nomeImpressora, string nomeDocumento, StatusSolicitacao statusSolicitacao, string mensagem) 
            : this(nomeImpressora, nomeDocumento, statusSolicitacao)
        {
            // This runs after the chained constructor, so the message is the only thing this
            // overload adds.
            Mensagem = mensagem;
        }
    }
}
