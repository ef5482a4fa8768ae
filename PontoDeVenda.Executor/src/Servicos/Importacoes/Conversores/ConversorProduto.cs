/*
 * Checks one ProdutoArquivo in a fixed order and stops at the first problem with an
 * ErroVarejoException: description, then transaction abbreviation, then merchandise origin, then
 * unit. Registering a missing unit is the last step, so a line refused by an earlier check never
 * adds a unit. The result copies the line's plain fields and replaces the transaction and the unit
 * by their ids.
 */
using System;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Executor.Models.Produto;
using PontoDeVenda.Executor.Servicos.Importacoes.Arquivos;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.Importacoes.Conversores
{
    /// <summary>
    /// Turns a line of the import file into the product form: the transaction is found by its
    /// abbreviation and the unit by its description (a unit not yet registered is registered).
    /// The form's own validation runs afterwards, in the import service.
    /// </summary>
    public class ConversorProduto
    {
        private readonly IRepositorioTransacoesVarejo repositorioTransacoesVarejo;
        private readonly IRepositorioUnidadesMedida repositorioUnidadesMedida;

        public ConversorProduto(IRepositorioTransacoesVarejo repositorioTransacoesVarejo, IRepositorioUnidadesMedida repositorioUnidadesMedida)
        {
            this.repositorioTransacoesVarejo = repositorioTransacoesVarejo;
            this.repositorioUnidadesMedida = repositorioUnidadesMedida;
        }

        public ProdutoModel Converter(ProdutoArquivo produtoArquivo)
        {
            if (string.IsNullOrWhiteSpace(produtoArquivo.Descricao))
                throw new ErroVarejoException(ErrosVarejo.Importacao.Produto.ProdutoSemDescricao());

            var transacaoVarejo = repositorioTransacoesVarejo.BuscarPorAbreviatura(produtoArquivo.TransacaoVarejo);
            if (transacaoVarejo == null)
                throw new ErroVarejoException(ErrosVarejo.Importacao.Produto.TransacaoVarejoNaoEncontrada(produtoArquivo.TransacaoVarejo, produtoArquivo.Codigo));

            OrigemMercadoria origem;
            // TryParse alone is not enough. It accepts any integer text, so a number outside the
            // enum's values still parses, and IsDefined then rejects it. Member names are matched
            // case-sensitively, and null text fails to parse.
            if (!Enum.TryParse(produtoArquivo.Origem, out origem) || !Enum.IsDefined(typeof(OrigemMercadoria), origem))
                throw new ErroVarejoException(ErrosVarejo.Importacao.Produto.OrigemMercadoriaInexistente(produtoArquivo.Origem, produtoArquivo.Codigo));

            // This check comes before the unit lookup, so a blank unit is never searched for or
            // saved as a new unit.
            if (string.IsNullOrWhiteSpace(produtoArquivo.UnidadeMedida))
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico($"Unidade de medida não informada no produto de código {produtoArquivo.Codigo}"));

            // When the lookup gives null, the unit is saved with this description and the returned
            // entity is used. A later line with the same text then finds it.
            var unidadeMedida = repositorioUnidadesMedida.BuscarPorDescricao(produtoArquivo.UnidadeMedida)
                                ?? repositorioUnidadesMedida.SalvarComDescricao(produtoArquivo.UnidadeMedida);

            // Nothing else is checked here: code, EAN, NCM, CEST and the values are copied as
            // read.
            return new ProdutoModel
            {
                Codigo = produtoArquivo.Codigo,
                Descricao = produtoArquivo.Descricao,
                EAN = produtoArquivo.EAN,
                Referencia = produtoArquivo.Referencia,
                NCM = produtoArquivo.NCM,
                CEST = produtoArquivo.CEST,
                ValorUnitario = produtoArquivo.ValorUnitario,
                UnidadeMedida = unidadeMedida.Id,
                TransacaoVarejo = transacaoVarejo.Id,
                Origem = origem,
                PercentualAliquotaPersonalizada = produtoArquivo.PercentualAliquotaPersonalizada,
                PercentualReducaoBaseCalculoICMS = produtoArquivo.PercentualReducaoBaseCalculoICMS
            };
        }
    }
}
