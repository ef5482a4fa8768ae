/*
 * Notification whose fixed Portuguese message says some sales had invoice issuing problems and
 * points the user to the sales list.
 */
namespace PontoDeVenda.Executor.Servicos.Dashboard.Notificacoes
{
    public class NotificacaoVendasComProblemas : NotificacaoDashboard
    {
        public NotificacaoVendasComProblemas() : base("Existem vendas com problemas na emissão da nota fiscal. Acesse a Lista de Vendas para corrigir.")
        {

        }
    }
}
