/*
 * Exposes the sales-list HTTP routes under the "lista-vendas" base path. Each route handler casts
 * the bound request model from its dynamic parameter, hands the sale identifier or model to
 * ServicoListaVendas, and turns the service's answer into a ResultadoOperacao success or failure,
 * or into a file response for the PDF route. The handlers share no state beyond the services
 * captured by the lambdas, so they can be called in any order.
 */
using Nancy;
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.ListaVendas;
using PontoDeVenda.Executor.Models;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Models.ListaVendas;
using PontoDeVenda.Executor.Models.OperacoesVenda;
using PontoDeVenda.Executor.Models.Vendas;

namespace PontoDeVenda.Executor.Modules
{
    public class ListaVendasModule : VarejoBaseModule
    {
        public ListaVendasModule(ServicoListaVendas servicoListaVendas, ServicoBloqueios servicoBloqueios)
            : base("lista-vendas")
        {
            // Paged search: the bound model goes to the service unchanged, and the returned page
            // is sent back as the success payload.
            Get["buscapaginada", Transacao.Padrao, typeof(BuscarVendasPaginadoRequestModel)] = b =>
            {
                var requestModel = (BuscarVendasPaginadoRequestModel)b.Model;
                var listaVendasPaginada = servicoListaVendas.BuscarVendas(requestModel);
                return ResultadoOperacao.ComSucesso(listaVendasPaginada);
            };

            // Takes no request model and returns only the count of sales pending correction.
            Get["total-vendas-pendentes-correcao"] = _ =>
            {
                var total = servicoListaVendas.ObterQuantidadeVendasPendentesDeCorrecao();
                return ResultadoOperacao.ComSucesso(total);
            };

            Post["/imprimir-cupom-fiscal", Transacao.Padrao, typeof(ImpressaoCupomFiscalModel)] = b =>
            {
                var requestModel = (ImpressaoCupomFiscalModel) b.Model;
                // A missing flag (null) counts as false, so only an explicit true asks for the
                // establishment copy.
                var via = requestModel.ImprimirViaEstabelecimento != null
                    && requestModel.ImprimirViaEstabelecimento.Value;

                servicoListaVendas.Imprimir(requestModel.IdVenda, via);

                return ResultadoOperacao.ComSucesso();
            };

            Get["/gerar-pdf", Transacao.Padrao, typeof(OperacaoVendaRequestModel)] = b =>
            {
                var model = (OperacaoVendaRequestModel)b.Model;

                // IdVenda is nullable, and reading Value throws when the request left it out. A
                // null stream from the service means no PDF was produced, so the static error page
                // is sent instead.
                var stream = servicoListaVendas.GerarPdf(model.IdVenda.Value);
                if (stream != null)
                {
                    // The attachment disposition makes the client download the stream as venda.pdf
                    // instead of showing it inline.
                    return Response.AsStream(stream, "application/pdf").WithHeader("Content-Disposition", "attachment; filename=venda.pdf");
                }

                return Response.AsFile("Content/ErroGerarPdf.html");
            };

            Post["enviar-email", Transacao.Padrao, typeof(EnviarEmailsRequestModel)] = b =>
            {
                var model = (EnviarEmailsRequestModel)b.model;

                // The service's failure reason is passed through to the caller unchanged.
                var operacao = servicoListaVendas.EnviarEmail(model);
                if (!operacao.ExecutadoComSucesso)
                {
                    return ResultadoOperacao.ComFalha(operacao.MotivoFalha);
                }

                return ResultadoOperacao.ComSucesso();
            };

            Post["cancelar", Transacao.Padrao, typeof(CancelamentoVendaRequestModel)] = b =>
            {
                var model = (CancelamentoVendaRequestModel)b.model;

                var operacao = servicoListaVendas.Cancelar((long)model.IdVenda, model.Motivo);
                if (!operacao.ExecutadoComSucesso)
                {
                    return ResultadoOperacao.ComFalha(operacao.MotivoFalha);
                }

                return ResultadoOperacao.ComSucesso();
            };

            Post["cancelar-inutilizar", Transacao.Padrao, typeof(OperacaoVendaRequestModel)] = b =>
            {
                var model = (OperacaoVendaRequestModel)b.model;
                // The reason text is fixed here, whatever the request carried.
                var operacao = servicoListaVendas.CancelarOuInutilizar(model.IdVenda.Value, "A NOTA FOI EMITIDA EM CONTINGÊNCIA");

                // Cancellation is checked before invalidation. The Sucesso flags are read only
                // when the matching request flag is set, because && short-circuits. If neither
                // branch succeeds, the service's Motivo becomes the failure message.
                if (operacao.FoiSolicitadoCancelamento && operacao.DadosCancelamento.Sucesso)
                {
                    return ResultadoOperacao.ComSucesso("Nota cancelada com sucesso.");
                }

                if (operacao.FoiSolicitadaInutilizacao && operacao.DadosInutilizacao.Sucesso)
                {
                    return ResultadoOperacao.ComSucesso("Numeração da nota inutilizada com sucesso.");
                }

                return ResultadoOperacao.ComFalha(operacao.Motivo);
            };

            // This is the only route in this module registered with Transacao.Independente; the
            // others use Transacao.Padrao.
            Post["reenviar", Transacao.Independente, typeof(OperacaoVendaRequestModel)] = b =>
            {
                var model = (OperacaoVendaRequestModel)b.model;
                var resposta = servicoListaVendas.Reemitir(model.IdVenda.Value);

                // A null reply from Reemitir becomes a failure with a fixed message instead of an
                // empty success.
                if (resposta == null)
                {
                    return ResultadoOperacao.ComFalha("Operação não retornou resultado.");
                }

                return ResultadoOperacao.ComSucesso(resposta);
            };
        }
    }
}
