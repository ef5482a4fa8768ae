/*
 * Application service between the sale-screen request/response models and the sale façade. It
 * starts or resumes a sale, sets the consumer, abandons, finalizes and cancels sales, and builds
 * read-only detail views. Finalization requires a current digital certificate. It hands a
 * ComandoFinalizarVenda to the façade and then reads back what the façade wrote into it: either
 * ResultadoEmissao after a normal finalization, or ResultadoReenvioNotaEmContingencia after a
 * resend. That result becomes a StatusOperacaoFinalizacao together with the note's series and
 * number. The read methods load Venda from the repository and format documents, money and dates
 * for display.
 */
using System.Collections.Generic;
using System.Linq;
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Extensions;
using PontoDeVenda.Dominio.Certificados;
using PontoDeVenda.Dominio.EmissaoNFCe.ModoEmissaoNFCe;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Executor.Models;
using PontoDeVenda.Executor.Models.Cancelamentos;
using PontoDeVenda.Executor.Models.Vendas;
using PontoDeVenda.Executor.Models.Vendedores;
using PontoDeVenda.Executor.Models.Consumidores;
using PontoDeVenda.Dominio.EmissaoNFCe;
using Varejo.Core.Excecoes;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Servicos.Vendas
{
	public class ServicoVendas
	{
		/// <summary>
		/// Every call here that changes a sale goes through fachadaVenda, while repositorioVendas
		/// is only read from.
		/// </summary>
		private readonly IFachadaVenda fachadaVenda;
		private readonly IRepositorioVendas repositorioVendas;
	    private readonly IGerenciadorMetricas gerenciadorMetricas;
	    private readonly IServicoMarketing servicoMarketing;
	    private readonly IGerenciadorModoEmissao gerenciadorModoEmissao;
	    private readonly IRepositorioCertificados repositorioCertificados;

        public ServicoVendas(IFachadaVenda fachadaVenda,
			IRepositorioVendas repositorioVendas,
			IRepositorioCertificados repositorioCertificados,
            IGerenciadorMetricas gerenciadorMetricas,
            IServicoMarketing servicoMarketing,
            IGerenciadorModoEmissao gerenciadorModoEmissao)
		{
			this.fachadaVenda = fachadaVenda;
			this.repositorioVendas = repositorioVendas;
		    this.gerenciadorMetricas = gerenciadorMetricas;
		    this.servicoMarketing = servicoMarketing;
		    this.gerenciadorModoEmissao = gerenciadorModoEmissao;
			this.repositorioCertificados = repositorioCertificados;
        }

		/// <summary>
		/// Without IdVenda the façade creates a new sale and only its id is returned. With IdVenda
		/// the existing sale is reopened and its full contents are returned for editing.
		/// </summary>
		public IniciarVendaResponseModel IniciarVenda(IniciarVendaRequestModel model)
		{
            long idVenda;

			if (!model.IdVenda.HasValue)
			{
				idVenda = fachadaVenda.IniciarVenda();

                return new IniciarVendaResponseModel
                           {
                               IdVenda = idVenda
                           };
            }

		    return ObterVendaParaEdicao(model.IdVenda.Value);
		}

        public void DefinirConsumidor(DefinirConsumidorRequestModel requestModel)
	    {
	        // IdVenda and IdConsumidor are dereferenced with .Value, so a missing value throws
	        // InvalidOperationException before the façade is reached; the same holds for IdVenda
	        // in AbandonarVenda and CancelarVenda.
	        fachadaVenda.DefinirConsumidor(requestModel.IdVenda.Value, requestModel.IdConsumidor.Value);
	    }

        public void AbandonarVenda(VendaIdRequestModel model)
		{
			fachadaVenda.AbandonarVenda(model.IdVenda.Value);
		}

        public string ObterEmailDestacadoNota(long idVenda)
		{
			return repositorioVendas.ObterEmailDestacadoNota(idVenda);
		}

        public FinalizarVendaResponseModel FinalizarVenda(FinalizarVendaRequestModel model)
		{
			// The certificate is checked first, so without one the façade is never asked to
			// finalize and nothing about the sale changes.
			var certificado = repositorioCertificados.ObterCertificadoAtual();

			if (certificado == null)
			{
				throw new ErroVarejoException(ErrosVarejo.ConfiguracaoPDV.CertificadoDigitalInexistente());
			}

		    // The command carries the input and also collects the output: the façade fills in the
		    // emission or resend result, Serie, Numero and Observacoes, which are read after the
		    // call.
		    var comandoFinalizarVenda = new ComandoFinalizarVenda(model.IdVenda.Value, model.CpfCnpjLong, model.Email);
		    
		    fachadaVenda.FinalizarVenda(comandoFinalizarVenda);

            // Houve finalizacao neste ciclo?
            if (comandoFinalizarVenda.ResultadoEmissao != null)
            {
                // Finalizou venda normalmente
                var resultadoEmissaoNota = comandoFinalizarVenda.ResultadoEmissao;
                // Status is derived before the success check, so a failed emission still produces
                // a response, with ErroEmissao.
                var statusOperacao = SituacaoPara(resultadoEmissaoNota);

                // Payment metrics are sent whenever the sale was finalized in this cycle, whether
                // or not the note was emitted successfully.
                EnviarMetricasFormasPagamento(model);

                if (resultadoEmissaoNota.NotaEmitidaComSucesso)
                {
                    // Counted for both online and contingency success, since both set
                    // NotaEmitidaComSucesso.
                    servicoMarketing.NFCeEmitida();
                }

                return ResultadoFinalizacaoVenda(resultadoEmissaoNota.DadosNota, comandoFinalizarVenda, statusOperacao);
            }

            // Nao houve finalizacao, venda em edicao
            return FinalizarComReenvioAposEdicao(comandoFinalizarVenda);
        }

	    /// <summary>
	    /// Used when the façade set no ResultadoEmissao. This path requires the façade to have
	    /// filled ResultadoReenvioNotaEmContingencia instead, because it is read without a null
	    /// check. Success maps to Autorizada and failure to ErroEmissao, so EmitidaEmContingencia
	    /// is never returned from here.
	    /// </summary>
	    private FinalizarVendaResponseModel FinalizarComReenvioAposEdicao(ComandoFinalizarVenda comandoFinalizarVenda)
	    {
	        var resultadoReenvioNota = comandoFinalizarVenda.ResultadoReenvioNotaEmContingencia;
	        var statusOperacaoFinalizacao = resultadoReenvioNota.Sucesso ? StatusOperacaoFinalizacao.Autorizada : StatusOperacaoFinalizacao.ErroEmissao;

	        gerenciadorMetricas.EnviarMetricasReemissao("Edicao");
	        
	        return ResultadoFinalizacaoVenda(resultadoReenvioNota.DadosNota, comandoFinalizarVenda, statusOperacaoFinalizacao);
	    }

        private void EnviarMetricasFormasPagamento(FinalizarVendaRequestModel model)
        {
            // The sale is reloaded after finalization and each payment counts once under
            // "Pagamento.<TipoPagamento>"; for example, two payments of the same type increment
            // the same key twice.
            var venda = repositorioVendas.Obter(model.IdVenda ?? model.IdVenda.Value);
            foreach (var pagamento in venda.Pagamentos)
            {
                gerenciadorMetricas.Contar($"Pagamento.{pagamento.TipoPagamento}");
            }
        }

        /// <summary>
        /// Example: emitted successfully in contingency gives EmitidaEmContingencia; emitted
        /// successfully otherwise gives Autorizada; not emitted gives ErroEmissao regardless of
        /// FoiEmContingencia.
        /// </summary>
        private static StatusOperacaoFinalizacao SituacaoPara(IResultadoEmissaoNota resultadoEmissaoNota)
        {
            if (resultadoEmissaoNota.NotaEmitidaComSucesso)
            {
                if (resultadoEmissaoNota.FoiEmContingencia)
                {
                    return StatusOperacaoFinalizacao.EmitidaEmContingencia;
                }
                return StatusOperacaoFinalizacao.Autorizada;
             }

            return StatusOperacaoFinalizacao.ErroEmissao;
        }

        private FinalizarVendaResponseModel ResultadoFinalizacaoVenda(IDadosNotaGerada dadosNota, ComandoFinalizarVenda comandoFinalizarVenda, StatusOperacaoFinalizacao statusOperacao)
        {
            int? serie = null;
            int? numero = null;

            // Series and number are reported only when note data exists or the emission mode is
            // Online; for example, in a non-online mode with no DadosNota both stay null in the
            // response.
            if (dadosNota != null || EmissaoApenasOnline())
            {
                serie = comandoFinalizarVenda.Serie;
                numero = comandoFinalizarVenda.Numero;
            }

            var resultadoComando = new FinalizarVendaResponseModel
            {
                StatusEmissao = statusOperacao,
                Serie = serie,
                Numero = numero,
                Observacoes = comandoFinalizarVenda.Observacoes != null ? comandoFinalizarVenda.Observacoes.ToList() : null
            };

            return resultadoComando;
        }

        private bool EmissaoApenasOnline()
        {
            return gerenciadorModoEmissao.ObterModoEmissao() == ModoEmissao.Online;
        }

        public bool ExistemVendasPendentesIntegracaoNFCe()
        {
            return fachadaVenda.ExistemVendasPendentesIntegracaoNFCe();
        }

		public CancelarVendaResponseModel CancelarVenda(CancelarVendaRequestModel request)
		{
			// A failed cancellation does not throw here; it is returned as Sucesso = false, with
			// the façade's MotivoFalha as the message.
			var resultado = fachadaVenda.CancelarVenda(request.IdVenda.Value, request.Motivo);

			return new CancelarVendaResponseModel
			           {
				           Sucesso = resultado.ExecutadoComSucesso,
				           Mensagem = resultado.MotivoFalha
			           };
		}

        /// <summary>
        /// The stored sale supplies totals, items and payments, while the amount still owed comes
        /// from the façade's RetomarPagamentos. A null change or remaining amount is reported as 0.
        /// </summary>
        private IniciarVendaResponseModel ObterVendaParaEdicao(long idVenda)
        {
            var venda = repositorioVendas.Obter(idVenda);

            var retornoRetomarPagamentos = fachadaVenda.RetomarPagamentos(idVenda);

            var vendaParaEdicao = new IniciarVendaResponseModel
                                      {
                                          IdVenda = venda.Id,
                                          ValorTotalVenda = venda.ValorTotal,
                                          ValorTroco = venda.ValorTroco ?? 0,
                                          ValorRestante = retornoRetomarPagamentos.ValorRestante ??  0,
                                          DocumentoDestacadoNota = venda.DocumentoDestacadoNota.FormatarCpfOuCnpjParaExibicao(),
                                          EmailDestacadoNota = venda.EmailDestacadoNota
                                      };

            // Consumidor
            if (venda.Consumidor != null)
            {
                vendaParaEdicao.Consumidor = new ConsumidorParaEdicaoVendaModel
                                                 {
                                                     Id = venda.Consumidor.Id,
                                                     CpfCnpj = venda.Consumidor.CpfCnpj.FormatarCpfOuCnpjParaExibicao(),
                                                     Nome = venda.Consumidor.Nome
                                                 };
            }

            // Itens
            AdicionarItens(vendaParaEdicao, venda);

            // Pagamentos
            AdicionarPagamentos(vendaParaEdicao, venda);

            return vendaParaEdicao;
        }

        private static void AdicionarItens(IniciarVendaResponseModel vendaParaEdicao, Venda venda)
        {
            // Capacity is preset to the item count, and items keep the order of venda.Itens.
            vendaParaEdicao.Itens = new List<ItemParaEdicaoVendaModel>(venda.Itens.Count);
            ItemParaEdicaoVendaModel itemApi;
            foreach (var item in venda.Itens)
            {
                itemApi = new ItemParaEdicaoVendaModel
                                 {
                                     IdItem = item.Id,
                                     Quantidade = item.Quantidade,
                                     ValorTotal = item.CalcularValorTotal(),
                                     IdProduto = item.Produto.Id,
                                     CodigoInterno = item.Produto.Codigo,
                                     ValorUnitario = item.Produto.ValorUnitario,
                                     Descricao = item.Produto.Descricao
                                 };

                // Items without a seller leave Vendedor unset, so the client can tell "no seller"
                // apart from an empty one.
                if (item.Vendedor != null)
                {
                    itemApi.Vendedor = new VendedorModel(item.Vendedor);
                }
                vendaParaEdicao.Itens.Add(itemApi);
            }
        }

        private static void AdicionarPagamentos(IniciarVendaResponseModel vendaParaEdicao, Venda venda)
        {
            // Payments keep their stored order; TipoPagamento is passed as the raw value here,
            // unlike the string form used in ObterDetalhesVenda.
            vendaParaEdicao.Pagamentos = new List<PagamentoParaEdicaoVendaModel>(venda.Pagamentos.Count);
            PagamentoParaEdicaoVendaModel pagamentoApi;
            foreach (var pagamento in venda.Pagamentos)
            {
                pagamentoApi = new PagamentoParaEdicaoVendaModel
                {
                                              Id = pagamento.Id,
                                              Descricao = pagamento.Descricao,
                                              TipoPagamento = pagamento.TipoPagamento,
                                              Valor = pagamento.Valor
                                          };

                vendaParaEdicao.Pagamentos.Add(pagamentoApi);
            }
        }

		/// <summary>
		/// Builds a display-only view: almost every value is turned into a formatted string, and a
		/// null change or discount is shown as a zero amount instead of being left empty.
		/// </summary>
		public DetalhesVendaResponseModel ObterDetalhesVenda(long idVenda)
		{
			var venda = repositorioVendas.Obter(idVenda);

			var detalhes = new DetalhesVendaResponseModel
						   {
						   	AmbienteEmissao = venda.AmbienteEmissao.ObterValorString(),
                            DocumentoDestacadoNota = venda.DocumentoDestacadoNota.FormatarCpfOuCnpjParaExibicao(),
                            EmailDestacadoNota = venda.EmailDestacadoNota,
							EmissaoEmContingencia = venda.EmissaoEmContingencia,
							InformacoesAdicionais = venda.InformacoesAdicionais,
							Situacao = venda.Situacao.ObterValorString(),
							ValorTotal = venda.ValorTotal.FormatarEmReais(),
						    ValorTroco = (venda.ValorTroco ?? 0).FormatarEmReais(),
						    TotalDesconto = (venda.ValorDescontoAplicado ?? 0).FormatarEmReais(),
						   };


			if (venda.Consumidor != null)
			{
				detalhes.Consumidor = new ConsumidorResponseModel
				                      	{
				                      		Documento = venda.Consumidor.CpfCnpj.FormatarCpfOuCnpjParaExibicao(),
				                      		Email = venda.Consumidor.Email,
                                            Nome = venda.Consumidor.Nome,
                                            Telefone = venda.Consumidor.Telefone.HasValue ? venda.Consumidor.Telefone.ToString() : null
				                      	};
			}

			if (venda.Nota != null)
			{
				detalhes.Nota = new NotaResponseModel
				                	{
				                		Chave = venda.Nota.Chave,
										DataHoraEmissao = venda.Nota.DataHoraEmissao.FormatarDataEHoraParaExibirUsuario(),
				                		Numero = venda.Nota.Numero,
				                		Serie = venda.Nota.Serie,
										UrlConsultaNfce = venda.Nota.UrlConsultaNFCe
				                	};

				// Authorization date and protocol are filled only when the note has an
				// authorization protocol; otherwise they keep their defaults.
				if (venda.Nota.ProtocoloAutorizacao != null)
				{
					detalhes.Nota.DataHoraAutorizacao = venda.Nota.ProtocoloAutorizacao.DataHoraAutorizacao;
					detalhes.Nota.NumeroProtocoloAutorizacao = venda.Nota.ProtocoloAutorizacao.NumeroProtocolo;
				}
			}

			detalhes.Itens = venda.Itens.Select(item => new ItemResponseModel
			{
				AliquotaIcms = (item.ICMS != null ? item.ICMS.Aliquota : 0M).FormatarParaVisualizacao(),
                ValorDesconto = (item.ValorDesconto ?? 0).FormatarEmReais(),
				TotalIcms = (item.ICMS != null ? item.ICMS.Valor : 0M).FormatarEmReais(),
				ValorBaseCalculoIcms = (item.ICMS != null ? item.ICMS.ValorBaseCalculo : 0M).FormatarEmReais(),
				Cfop = item.Produto.TransacaoVarejo.CFOP,
				CodigoProduto = item.Produto.Codigo,
				Csosn = item.Produto.TransacaoVarejo.Csosn,
				Cst = item.Produto.TransacaoVarejo.Cst,
				DescricaoProduto = item.Produto.Descricao,
				OrigemMercadoria = item.Produto.OrigemMercadoria,
				Quantidade = item.Quantidade.FormatarQuantidadeParaExibicao(),
				ReferenciaProduto = item.Produto.Referencia,
				ValorUnitario = item.Produto.ValorUnitario.FormatarEmReais(),
				ValorTotal = item.CalcularValorTotal().FormatarEmReais(),
                UnidadeComercial = item.Produto.UnidadeComercial,
                Vendedor = item.Vendedor != null ? item.Vendedor.Nome : null
			}).ToList();

			detalhes.Pagamentos = venda.Pagamentos.Select(pagamento => new PagamentoResponseModel
			{
				Descricao = pagamento.Descricao,
				TipoPagamento = pagamento.TipoPagamento.ObterValorString(),
				Valor = pagamento.Valor.FormatarEmReais()
			}).ToList();

			return detalhes;
		}
	}
}
