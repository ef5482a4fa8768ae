/*
 * Serves the sales list screen. It pages through finalized sales and turns each one into a listing
 * row with formatted dates, fiscal series and number, consumer text, net total, applicable actions
 * and the latest rejection reason. It also forwards per-sale actions to the sales facade, the
 * repository and the receipt generators: email, cancel, cancel-or-void, reprint, reissue and PDF.
 * One helper parses rejection messages from SEFAZ, and both the listing and the reissue response
 * use it, so they report the same numeric code. The service keeps no state of its own between
 * calls.
 */
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.CupomFiscal.PDF;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Vendas.BuscaVendas;
using PontoDeVenda.Dominio.Vendas.AcoesAplicaveis;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Executor.Models;
using PontoDeVenda.Executor.Models.ListaVendas;
using PontoDeVenda.Executor.Models.OperacoesVenda;
using PontoDeVenda.Executor.Models.Vendas;
using System.Linq;
using Varejo.Core.Comandos;
using Varejo.Core.Extensions;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using Belririx.Core._4._0.Extensions;

namespace PontoDeVenda.Executor.Servicos.ListaVendas
{
    public class ServicoListaVendas
    {
        private readonly IBuscadorVendas buscadorVendas;
        private readonly IGeradorDeAcoesAplicaveisParaVendas geradorDeAcoesAplicaveis;
        private readonly IFachadaVenda fachadaVenda;
        private readonly IRepositorioVendas repositorioVendas;
        private readonly IGeradorCupomFiscalTermico geradorCupomFiscalTermico;
        private readonly IGeradorCupomFiscalPdf geradorCupomFiscalPdf;
        private readonly IGerenciadorMetricas gerenciadorMetricas;

        public ServicoListaVendas(IBuscadorVendas buscadorVendas,
            IGeradorDeAcoesAplicaveisParaVendas geradorDeAcoesAplicaveis,
            IFachadaVenda fachadaVenda,
            IRepositorioVendas repositorioVendas,
            IGeradorCupomFiscalTermico geradorCupomFiscalTermico,
            IGeradorCupomFiscalPdf geradorCupomFiscalPdf,
            IGerenciadorMetricas gerenciadorMetricas)
        {
            this.buscadorVendas = buscadorVendas;
            this.geradorDeAcoesAplicaveis = geradorDeAcoesAplicaveis;
            this.fachadaVenda = fachadaVenda;
            this.repositorioVendas = repositorioVendas;
            this.geradorCupomFiscalTermico = geradorCupomFiscalTermico;
            this.geradorCupomFiscalPdf = geradorCupomFiscalPdf;
            this.gerenciadorMetricas = gerenciadorMetricas;
        }

        public BuscarPaginadaResponseModel<VendaListagemModel> BuscarVendas(BuscarVendasPaginadoRequestModel model)
        {
            // Pagina and QuantidadeItensPorPagina must both be set, since .Value on an empty
            // nullable throws InvalidOperationException. The whole request model is also passed as
            // the search filter.
            var vendas = this.buscadorVendas.BuscarVendasFinalizadas(model.Pagina.Value, model.QuantidadeItensPorPagina.Value, model);

            // Registros is built eagerly with ToArray. The total comes from a separate
            // ObterTotalVendas query with the same filter, so it counts every matching sale and
            // not just this page.
            var response = new BuscarPaginadaResponseModel<VendaListagemModel>
            {
                Registros = vendas.Select(venda =>
                {
                    // Stays null unless the sale asks for its rejection reason, so other rows
                    // carry no reason.
                    MotivoNaoAutorizacaoModel motivoNaoAutorizacao = null;

                    if (venda.DeveMostrarMotivoNaoAutorizacao)
                    {
                        motivoNaoAutorizacao = MotivoNaoAutorizacao(venda);
                    }

                    // Serie and Numero are filled only when the sale has numbering, and
                    // VendaOriginal only for contingency issues. ValorTotal is net of discount:
                    // 100.00 with a 15.00 discount lists as 85.00, and a null discount counts as
                    // 0.
                    return new VendaListagemModel
                    {
                        IdVenda = venda.Id,
                        DataFinalizacao = venda.DataFinalizacao.FormatarDataEHoraParaExibirUsuario(),
                        DataAutorizacao = venda.DataAutorizacao.FormatarDataEHoraParaExibirUsuario(),
                        Serie = venda.PossuiNumeracao ? venda.Nota.Serie : null,
                        Numero = venda.PossuiNumeracao ? venda.Nota.Numero : null,
                        VendaOriginal = venda.EmissaoEmContingencia ? new VendaOrigemModel(venda.VendaOrigem) : null,
                        DescricaoConsumidor = this.MontarDescricaoConsumidor(venda.Consumidor),
                        ValorTotal = venda.ValorTotal - (venda.ValorDescontoAplicado ?? 0),
                        Situacao = venda.Situacao,
                        AcoesAplicaveis = geradorDeAcoesAplicaveis.ParaSituacao(venda.Situacao),
                        MotivoNaoAutorizacao = motivoNaoAutorizacao
                    };
                }).ToArray(),
                QuantidadeRegistrosEncontrados = this.buscadorVendas.ObterTotalVendas(model)
            };

            return response;
        }

        private static MotivoNaoAutorizacaoModel MotivoNaoAutorizacao(Venda venda)
        {
            MotivoNaoAutorizacaoModel motivoNaoAutorizacao = null;

            if (venda.MotivosNaoAutorizacao.Any())
            {
                // With no recorded reasons the method returns null. Otherwise the reason with the
                // highest Id counts as the current one, so reasons with Ids 3, 7 and 5 yield the
                // one with Id 7.
                var motivoNaoAutorizacaoAtual = venda.MotivosNaoAutorizacao
                    .OrderBy(m => m.Id)
                    .Last();

                // CodigoSEFAZ is parsed from the message text and is null when the text lacks the
                // SEFAZ prefix. Descricao keeps the full message.
                motivoNaoAutorizacao = new MotivoNaoAutorizacaoModel()
                {
                    CodigoSEFAZ = ObterCodigoErroSEFAZ(motivoNaoAutorizacaoAtual.Motivo),
                    Descricao = motivoNaoAutorizacaoAtual.Motivo,
                    DataHoraOcorrencia = motivoNaoAutorizacaoAtual.DataHoraOcorrencia.FormatarDataEHoraParaExibirUsuario()
                };
            }
            return motivoNaoAutorizacao;
        }

        private static int? ObterCodigoErroSEFAZ(string motivo)
        {
            // Only messages starting with this exact prefix, accent included, are parsed, and any
            // other text yields null. motivo must not be null, or StartsWith throws.
            if (!motivo.StartsWith("Código SEFAZ:"))
            {
                return null;
            }

            // Skips the colon and the single space after it. For "Código SEFAZ: 123 Rejeição" the
            // colon is at index 12, so reading starts at 14 and takes "123". At least three
            // characters must follow that point, or Substring throws ArgumentOutOfRangeException.
            int inicioCodigoErro = motivo.IndexOf(":") + 2;
            var codigoCerro = motivo.Substring(inicioCodigoErro, 3);
            int codigo;

            // Three non-numeric characters such as "12a" yield null instead of an exception.
            // int.TryParse accepts surrounding spaces and a sign, so " 12" gives 12.
            return int.TryParse(codigoCerro, out codigo) ? codigo : (int?)null;
        }

        public ResultadoComando EnviarEmail(EnviarEmailsRequestModel requestModel)
        {
            var idVenda = requestModel.IdVenda.Value;
            // Splits on ';' without trimming or dropping empties. "a;b;" gives three entries, the
            // last one empty, and spaces around entries are kept.
            var emails = requestModel.EmailsSeparadosPorPontoEVirgula.Split(';');

            return this.fachadaVenda.EnviarEmailComInformacoesVenda(idVenda, emails);
        }

        public ResultadoComando Cancelar(long idVenda, string motivo)
        {
            var resultado = this.fachadaVenda.CancelarVenda(idVenda, motivo);

            return resultado;
        }

        public void Imprimir(long idVenda, bool deveImprimirViaEstabelecimento = false)
        {
            // The sale is loaded by id and wrapped in a print command, and the establishment-copy
            // flag is passed through unchanged.
            var venda = this.repositorioVendas.Obter(idVenda);
            var comando = ComandoImprimirCupomFiscal.Novo(venda, deveImprimirViaEstabelecimento);

            this.geradorCupomFiscalTermico.ImprimirCupomFiscalTermico(comando);
        }

        public ReenvioVendaResponseModel Reemitir(long idVenda)
        {
            // The reissue runs through the normal finalize command for the existing sale. The
            // facade fills the command's result properties that are read below.
            var comando = new Dominio.Vendas.Finalizacao.ComandoFinalizarVenda(idVenda);
            this.fachadaVenda.FinalizarVenda(comando);
            // The manual-reissue metric is sent whatever the outcome, before any result is
            // inspected.
            this.gerenciadorMetricas.EnviarMetricasReemissao("Manual");

            // A contingency resend result takes precedence over an issue result. If the facade set
            // neither, the method returns null.
            if (comando.ResultadoReenvioNotaEmContingencia != null)
            {
                    return new ReenvioVendaResponseModel
                    {
                        Sucesso = comando.ResultadoReenvioNotaEmContingencia.Sucesso,
                        Motivo = comando.ResultadoReenvioNotaEmContingencia.Motivo,
                        CodigoSEFAZ = ObterCodigoErroSEFAZ(comando.ResultadoReenvioNotaEmContingencia.Motivo)
                    };
            }
            else if (comando.ResultadoEmissao != null)
            {
                    return new ReenvioVendaResponseModel
                    {
                        Sucesso = comando.ResultadoEmissao.NotaEmitidaComSucesso,
                        Motivo = comando.ResultadoEmissao.Motivo,
                        CodigoSEFAZ = ObterCodigoErroSEFAZ(comando.ResultadoEmissao.Motivo)
                    };
            }

            return null;
        }

        public byte[] GerarPdf(long idVenda)
        {
            var venda = this.repositorioVendas.Obter(idVenda);
            var pdf = this.geradorCupomFiscalPdf.GerarPdf(venda);

            return pdf;
        }

        private string MontarDescricaoConsumidor(CompConsumidor consumidor)
        {
            if (consumidor == null)
            {
                return null;
            }

            // Produces "document - name". The document is the formatted CPF or CNPJ when present
            // and otherwise the foreign id, so a consumer with neither gives " - name".
            var documento = ObterDescricaoDocumento(consumidor);

            return $"{documento} - {consumidor.Nome}";
        }

        private string ObterDescricaoDocumento(CompConsumidor consumidor)
        {
            if (consumidor == null)
            {
                return null;
            }

            // A numeric CPF/CNPJ wins over the foreign id when both are filled.
            if (consumidor.CpfCnpj.HasValue)
            {
                return consumidor.CpfCnpj.FormatarCpfOuCnpjParaExibicao();
            }

            return consumidor.IdEstrangeiro;
        }

        public long ObterQuantidadeVendasPendentesDeCorrecao()
        {
            // Only the pending-correction flag is set. The count is taken directly, without
            // setting Pagina or QuantidadeItensPorPagina.
            var filtro = new BuscarVendasPaginadoRequestModel()
            {
                SomenteVendasPendentesCorrecao = true
            };

            return this.buscadorVendas.ObterTotalVendas(filtro);
        }

        public IResultadoNotaNaoUtilizada CancelarOuInutilizar(long idVenda, string motivoCancelamentoOuInutilizacao)
        {
            var venda = repositorioVendas.Obter(idVenda);
            var comando = new ComandoCancelarOuInutilizarVenda(venda, motivoCancelamentoOuInutilizacao);
            fachadaVenda.CancelarOuInutilizarVenda(comando);

            // The facade reports its outcome on the command, so the result is read from the
            // command after the call and not from a return value.
            return comando.Resultado;
        }
    }
}
