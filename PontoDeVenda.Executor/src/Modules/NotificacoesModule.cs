/*
 * Exposes one GET at the "notificacoes" root, registered with habilitarSeguranca false, which
 * returns ServicoNotificacoes.ObterNotificacoes() wrapped as a success.
 */
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Notificacoes;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class NotificacoesModule : VarejoBaseModule
    {
        #region Construtor

        public NotificacoesModule(ServicoNotificacoes servicoNotificacoes)
            : base("notificacoes")
        {

            Get["/", habilitarSeguranca: false] = _ =>
            {
                var resposta = servicoNotificacoes.ObterNotificacoes();

                return ResultadoOperacao.ComSucesso(resposta);
            };
        }


        #endregion
    }
}
