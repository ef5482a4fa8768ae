/*
 * Nancy module under "marketing" with one POST route, registered with Transacao.Sim, that tells
 * IServicoMarketing a test sale was made and returns success.
 */
using Nancy;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Executor.Modules.Base;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class MarketingModule : VarejoBaseModule
    {
        public MarketingModule(IServicoMarketing servicoMarketing)
            : base("marketing")
        {
            Post["/efetuada-venda-teste", Transacao.Sim] = (_) =>
                {
                    servicoMarketing.VendaTesteEfetuada();
                    return ResultadoOperacao.ComSucesso();
                };
        }
    }
}
