/*
 * Builds the dashboard notification list on every call. A sales-with-problems notification is
 * added when the sale facade reports sales pending NFC-e integration; otherwise the list comes
 * back empty.
 */
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Executor.Servicos.Dashboard.Notificacoes;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Servicos.Dashboard
{
    public class ServicoDashboard
    {
        private readonly IFachadaVenda fachadaVenda;

        public ServicoDashboard(IFachadaVenda fachadaVenda)
        {
            this.fachadaVenda = fachadaVenda;
        }

        public IList<NotificacaoDashboard> ObterNotificacoes()
        {
            List<NotificacaoDashboard> lista = new List<NotificacaoDashboard>();
            if (fachadaVenda.ExistemVendasPendentesIntegracaoNFCe())
            {
                lista.Add(new NotificacaoVendasComProblemas());
            }

            return lista;
        }
    }
}
