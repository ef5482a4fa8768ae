/*
 * Nancy module under "feedback" with one POST route that binds a FeedbackRequestModel, passes its
 * message to ServicoFeedback and replies with a success result.
 */
using PontoDeVenda.Executor.Modules.Base;
using Nancy;
using PontoDeVenda.Executor.Models.Feedback;
using PontoDeVenda.Executor.Servicos.Feedback;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class FeedbackModule : VarejoBaseModule
    {
        private readonly ServicoFeedback servicoFeedback;

        public FeedbackModule(ServicoFeedback servicoFeedback) : base("feedback")
        {
            this.servicoFeedback = servicoFeedback;

            // The base module's indexer takes the transaction choice, the model type to bind and a
            // false flag; the bound model arrives in parametros.model.
            this.Post["/", Transacao.Nao, typeof(FeedbackRequestModel), false] = EnviarFeedback;
        }

        private dynamic EnviarFeedback(dynamic parametros)
        {
            FeedbackRequestModel model = parametros.model;

            this.servicoFeedback.Enviar(model.Mensagem);

            // Success is returned only after Enviar returns; any exception it raises propagates.
            return ResultadoOperacao.ComSucesso();
        }
    }
}
