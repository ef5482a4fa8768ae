/*
 * Maps products between the domain entity and the executor's view models, and prices search
 * results for an open sale. Buscar sends the filter to the product searcher and prices each hit
 * with the requested quantity and discount. It adds the product to the sale through the sale
 * facade only when a non-research search finds exactly one product. The catalogue methods read
 * from the product repository and map each entity through MontarModel. Inserting and editing share
 * the same uniqueness checks and PreencherProduto before saving, and the code check runs only when
 * the configured code generation type is Manual.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Belririx.Core._4._0.Extensions;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Executor.Models.Produto;
using Varejo.Core.Extensions;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.Produtos
{
    public class ServicoProdutos
    {
        private readonly IRepositorioProdutos repositorioProdutos;
        private readonly IGeradorCodigoAutomaticoProduto geradorCodigoAutomaticoProduto;
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IRepositorioUnidadesMedida repositorioUnidadesMedida;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IFachadaVenda fachadaVenda;
        private readonly IBuscadorProdutos buscadorProdutos;
        private readonly CalculadoraDesconto calculadoraDesconto;
        private readonly IGerenciadorMetricas gerenciadorMetricas;
        private readonly IServicoMarketing servicoMarketing;

        public ServicoProdutos(
            IRepositorioProdutos repositorioProdutos,
            IGeradorCodigoAutomaticoProduto geradorCodigoAutomaticoProduto,
            IRepositorioTransacoesVarejo repositorioTransacoesVarejo,
            IRepositorioUnidadesMedida repositorioUnidadesMedida,
            IRepositorioConfiguracao repositorioConfiguracao,
            IFachadaVenda fachadaVenda,
            IBuscadorProdutos buscadorProdutos,
            CalculadoraDesconto calculadoraDesconto,
            IGerenciadorMetricas gerenciadorMetricas,
            IServicoMarketing servicoMarketing)
        {
            this.repositorioProdutos = repositorioProdutos;
            this.geradorCodigoAutomaticoProduto = geradorCodigoAutomaticoProduto;
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.repositorioUnidadesMedida = repositorioUnidadesMedida;
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.fachadaVenda = fachadaVenda;
            this.buscadorProdutos = buscadorProdutos;
            this.calculadoraDesconto = calculadoraDesconto;
            this.gerenciadorMetricas = gerenciadorMetricas;
            this.servicoMarketing = servicoMarketing;
        }
        
        /// <summary>
        /// Returns null when no filter is given, and an empty research response when the searcher
        /// returns null. model.IdVenda.Value is read only after a non-null result, so a missing
        /// sale id throws InvalidOperationException at that point. Example: quantity 2 at unit
        /// price 10.50 gives ValorTotal 21.00 before discount; with no discount ValorFinal is
        /// 21.00, and with a current sale total of 100.00, TotalVenda is 121.00.
        /// </summary>
        public BuscarProdutoResponseModel Buscar(BuscarProdutoRequestModel model)
        {
            if (model.FiltroProduto == null)
            {
                return null;
            }

            var resultadoBusca = buscadorProdutos.BuscarProdutos(model.FiltroProduto);
            if (resultadoBusca == null)
            {
                return BuscarProdutoResponseModel.Pesquisa(new ItemVendaAdicionadoResponseModel[0]);
            }

            var totalDaVenda = fachadaVenda.ObterValorTotalDaVenda(model.IdVenda.Value);

            var produtosEncontrados = new List<ItemVendaAdicionadoResponseModel>();
            foreach (var produto in resultadoBusca.ProdutosEncontrados)
            {
                var novoProduto = new ItemVendaAdicionadoResponseModel
                {
                    IdItem = null,
                    IdProduto = produto.Id,
                    CodigoInterno = produto.Codigo,
                    Descricao = produto.Descricao,
                    ValorUnitario = produto.ValorUnitario,
                    ValorTotal = (model.QuantidadeDecimal * produto.ValorUnitario).EmDinheiro()
                };

                // The calculator may return null, and the next line treats that as zero discount.
                novoProduto.DescontoAplicado = calculadoraDesconto.Calcular(novoProduto.ValorTotal, model.DescontoPercentual, model.DescontoEmReais);
                novoProduto.ValorFinal = novoProduto.ValorFinal = novoProduto.ValorTotal - (novoProduto.DescontoAplicado ?? 0);
                novoProduto.DescontoEmReais = model.DescontoEmReais;
                novoProduto.DescontoPercentual = model.DescontoPercentual;
                // This is the current sale total plus this hit's final value, and it is set for
                // every hit, including those that only get listed.
                novoProduto.TotalVenda = novoProduto.ValorFinal + totalDaVenda;
                novoProduto.QuantidadeFormatada = model.QuantidadeDecimal.FormatarQuantidadeParaExibicao();
                produtosEncontrados.Add(novoProduto);
            }
            // In this case the list holds exactly one item, and that item is added; its IdItem is
            // filled with the id the sale facade returns.
            if (DeveAdicionarProdutoNaVenda(resultadoBusca))
            {
                var produtoAdicionado = produtosEncontrados.First();
                produtoAdicionado.IdItem = AdicionarItemNaVenda(model, produtoAdicionado);
                return BuscarProdutoResponseModel.Adicionado(produtoAdicionado);
            }

            return BuscarProdutoResponseModel.Pesquisa(produtosEncontrados);
        }

        /// <summary>
        /// True only when the search type is not Pesquisa and exactly one product was found; any
        /// other case returns a plain list.
        /// </summary>
        private static bool DeveAdicionarProdutoNaVenda(ResultadoBuscaProdutos resultadoBusca)
        {
            return resultadoBusca.TipoBuscaProduto != TipoBuscaProduto.Pesquisa && resultadoBusca.FoiEncontradoApenasUmProduto();
        }

        /// <summary>
        /// The sale receives the already computed discount amount, not the percentage or reais
        /// inputs.
        /// </summary>
        private long AdicionarItemNaVenda(BuscarProdutoRequestModel model, ItemVendaAdicionadoResponseModel itemAdicionado)
        {
            var itemResumido = new ItemResumido
            {
                IdProduto = itemAdicionado.IdProduto,
                IdVendedor = model.IdVendedor,
                Quantidade = model.QuantidadeDecimal,
                ValorDesconto = itemAdicionado.DescontoAplicado
            };

            var idItem = fachadaVenda.AdicionarItem(model.IdVenda.Value, itemResumido);

            return idItem;
        }
        
        public ProdutoModel BuscarProduto(long id)
        {
            var result = repositorioProdutos.BuscarPorId(id);
            var model = MontarModel(result);
            return model;
        }

        public ProdutoModelListagem BuscarTodos(int pagina, int qtdPagina, TipoFiltro tipoFiltro, string filtro)
        {
            if (String.IsNullOrWhiteSpace(filtro) && tipoFiltro != TipoFiltro.Todos)
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("Foi selecionado um 'Tipo de Filtro' específico para esta consulta. Portanto, é obrigatório informar um filtro para esta consulta."));
            
            pagina--;
            var produtos = repositorioProdutos.BuscarTodosPaginados(pagina, qtdPagina, tipoFiltro, filtro);
            var produtosModel = new ProdutoModelListagem
                                    {
                                        Produtos = produtos.Select(MontarModel).ToList(),
                                        TotalProdutos = repositorioProdutos.ObterTotalRegistros(tipoFiltro, filtro)
                                    };
            return produtosModel;
        }

        /// <summary>
        /// The code uniqueness check runs only under Manual code generation, while the description
        /// check always runs. Metrics and the marketing notice come after Salvar, so a failing save
        /// skips both. The returned Id is read from the entity after saving.
        /// </summary>
        public long InserirProduto(ProdutoModel produtoModel)
        {
            var tipoGeracaoCodigo = repositorioConfiguracao.ObterTipoDeGeracaoCodigoProduto();
            if (tipoGeracaoCodigo == TipoGeracaoCodigoProduto.Manual)
            {
                ValidarSeOCodigoEstahSendoUtilizado(produtoModel);
            }
            ValidarSeADescricaoEstahSendoUtilizada(produtoModel);
            var novoProduto = new Produto(produtoModel.Descricao);
            PreencherProduto(novoProduto, produtoModel);
            repositorioProdutos.Salvar(novoProduto);
            
            gerenciadorMetricas.Contar("Cadastro.Produto");
            servicoMarketing.ProdutoCadastrado();

            return novoProduto.Id;
        }

        /// <summary>
        /// The uniqueness checks receive produtoModel.Id, not idProduto, so the id carried in the
        /// model is the one passed with the code and description.
        /// </summary>
        public void EditarProduto(long idProduto, ProdutoModel produtoModel)
        {
            var produto = repositorioProdutos.BuscarPorId(idProduto);
            var tipoGeracaoCodigo = repositorioConfiguracao.ObterTipoDeGeracaoCodigoProduto();
            if (tipoGeracaoCodigo == TipoGeracaoCodigoProduto.Manual)
            {
                ValidarSeOCodigoEstahSendoUtilizado(produtoModel);
            }
            ValidarSeADescricaoEstahSendoUtilizada(produtoModel);
            PreencherProduto(produto, produtoModel);
            repositorioProdutos.Salvar(produto);
        }

        /// <summary>
        /// Used for both insertion and editing, so every listed field is overwritten from the
        /// model. TransacaoVarejo and UnidadeMedida are required: a null value throws
        /// InvalidOperationException at .Value. The taxation unit is optional and is cleared to
        /// null when absent.
        /// </summary>
        private void PreencherProduto(Produto produto, ProdutoModel produtoModel)
        {
            produto.Codigo = produtoModel.Codigo;
            produto.AtualizarDescricaoProduto(produtoModel.Descricao);
            produto.EAN = produtoModel.EAN;
            produto.NCM = produtoModel.NCM;
            produto.Referencia = produtoModel.Referencia;
            produto.OrigemMercadoria = produtoModel.Origem;
            produto.PercentualAliquotaPersonalizada = produtoModel.PercentualAliquotaPersonalizadaDecimal.EmDinheiro();
            produto.PercentualReducaoBaseCalculo = produtoModel.PercentualReducaoBaseCalculoICMSDecimal.EmDinheiro();
            produto.ValorUnitario = produtoModel.ValorUnitarioDecimal;
            produto.CodigoANP = produtoModel.CodigoANP;
            produto.CEST = produtoModel.CEST;
            produto.DescricaoANP = produtoModel.DescricaoANP;
            produto.PercentualGLP = produtoModel.PercentualGLPDecimal;
            produto.PercentualGNN = produtoModel.PercentualGNNDecimal;
            produto.PercentualGNI = produtoModel.PercentualGNIDecimal;
            produto.PercentualAliquotaFCP = produtoModel.PercentualAliquotaFCPDecimal;
            produto.CodigoBeneficioFiscal = produtoModel.CodigoBeneficioFiscal;
            
            produto.TransacaoVarejo = repositorioTransacoesVarejo.BuscarPorId(produtoModel.TransacaoVarejo.Value);
            produto.UnidadeMedida = repositorioUnidadesMedida.BuscarPorId(produtoModel.UnidadeMedida.Value);
            produto.EANTributacao = produtoModel.EANTributacao;
            produto.FatorConversaoUnidadeTributacao = produtoModel.FatorConversaoUnidadeTributacaoDecimal;

            if (produtoModel.UnidadeMedidaTributacao.HasValue)
            {
                produto.UnidadeMedidaTributacao = repositorioUnidadesMedida.BuscarPorId(produtoModel.UnidadeMedidaTributacao.Value);
            }
            else
            {
                produto.UnidadeMedidaTributacao = null;
            }
        }

        /// <summary>
        /// Passes the model's Id together with the code, and throws ErroVarejoException when the
        /// repository reports the code as used.
        /// </summary>
        private void ValidarSeOCodigoEstahSendoUtilizado(ProdutoModel produtoModel)
        {
            if (repositorioProdutos.OCodigoProdutoEstaSendoUsado(produtoModel.Codigo, produtoModel.Id))
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("O Código informado já está sendo usado por outro Produto")); 
            }
        }

        /// <summary>
        /// Same pattern as the code check, applied to the description.
        /// </summary>
        private void ValidarSeADescricaoEstahSendoUtilizada(ProdutoModel produtoModel)
        {
            if (repositorioProdutos.ADescricaoProdutoEstaSendoUsada(produtoModel.Descricao, produtoModel.Id))
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("A Descrição informada já está sendo utilizada por outro Produto"));
            }
        }

        public void ExcluirProduto(long idProduto)
        {
            repositorioProdutos.Excluir(idProduto);
        }

        /// <summary>
        /// Turns the entity into display strings: percentages and the conversion factor go through
        /// FormatarParaVisualizacao, a zero CodigoANP becomes null, and empty nullable values stay
        /// null. TransacaoVarejo and UnidadeMedida are dereferenced directly, so the entity must
        /// have both.
        /// </summary>
        private ProdutoModel MontarModel(Produto produto)
        {
            // A product without a taxation unit yields a null id instead of throwing.
            var idUnidadeMedidaTributacao = produto.UnidadeMedidaTributacao == null
                                                ? null as long?
                                                : produto.UnidadeMedidaTributacao.Id;

            var produtoModel = new ProdutoModel
            {
                Id = produto.Id,
                Codigo = produto.Codigo,
                Descricao = produto.Descricao,
                EAN = produto.EAN,
                NCM = produto.NCM,
                Referencia = produto.Referencia,
                TransacaoVarejo = produto.TransacaoVarejo.Id,
                UnidadeMedida = produto.UnidadeMedida.Id,
                Origem = produto.OrigemMercadoria,
                PercentualAliquotaPersonalizada = produto.PercentualAliquotaPersonalizada.FormatarParaVisualizacao(),
                PercentualReducaoBaseCalculoICMS = produto.PercentualReducaoBaseCalculo.FormatarParaVisualizacao(),
                ValorUnitario = produto.ValorUnitario.FormatarEmReais(4),
                CodigoANP = produto.CodigoANP != 0 ? produto.CodigoANP : null,
                CEST = produto.CEST,
                EANTributacao = produto.EANTributacao,
                UnidadeMedidaTributacao = idUnidadeMedidaTributacao,
                FatorConversaoUnidadeTributacao =produto.FatorConversaoUnidadeTributacao.HasValue ? produto.FatorConversaoUnidadeTributacao.FormatarParaVisualizacao() : null,
                DescricaoANP = produto.DescricaoANP,
                PercentualGLP = produto.PercentualGLP.HasValue ? produto.PercentualGLP.FormatarParaVisualizacao() : null,
                PercentualGNN = produto.PercentualGNN.HasValue ? produto.PercentualGNN.FormatarParaVisualizacao() : null,
                PercentualGNI = produto.PercentualGNI.HasValue ? produto.PercentualGNI.FormatarParaVisualizacao() : null,
                PercentualAliquotaFCP = produto.PercentualAliquotaFCP.HasValue ? produto.PercentualAliquotaFCP.Value.FormatarParaVisualizacao()  : null,
                CodigoBeneficioFiscal = produto.CodigoBeneficioFiscal
            };
            return produtoModel;
        }

        public string GerarCodigoProduto()
        {
            // Delegates directly to the automatic code generator.
            return geradorCodigoAutomaticoProduto.GerarCodigoProduto();
        }

        public bool ExistemProdutosCadastrados()
        {
            return repositorioProdutos.ExistemProdutosCadastrados();
        }
    }
}
