/*
 * Packages a product search outcome as one of three shapes: a list of matches, an item added to
 * the sale, or an item for the Grade case. The private constructor is reached only through the
 * static factories Pesquisa, Adicionado and Grade. Each factory sets TipoRetorno and fills only
 * its matching property, leaving the other two null. Callers check EhRetornoPesquisa,
 * EhRetornoAdicionado or EhRetornoGrade before reading the property for that case.
 */
using PontoDeVenda.Executor.Models.ItemVenda;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Produto
{
    public class ItemVendaAdicionadoResponseModel
    {
        public long? IdItem { get; set; }

        public long IdProduto { get; set; }

        public string CodigoInterno { get; set; }

        public string Descricao { get; set; }

        public decimal ValorUnitario { get; set; }

        public decimal ValorTotal { get; set; }

        public decimal? DescontoAplicado { get; set; }

        public decimal? DescontoEmReais { get; set; }

        public decimal? DescontoPercentual { get; set; }

        public decimal ValorFinal { get; set; }

        public decimal TotalVenda { get; set; }

        public string QuantidadeFormatada { get; set; }
    }
    public class BuscarProdutoResponseModel
    {
        /// <summary>
        /// The protected setters mean the state, once set by a factory, cannot be reassigned from
        /// outside the class.
        /// </summary>
        public TipoRetornoBuscaProduto TipoRetorno { get; protected set; }

        public IList<ItemVendaAdicionadoResponseModel> ItensPesquisa { get; protected set; }

        public ItemVendaAdicionadoResponseModel ItemAdicionado { get; protected set; }

        public ItemVendaAdicionadoResponseModel ItemComGrade { get; protected set; }

        /// <summary>
        /// Being private, this constructor keeps TipoRetorno from disagreeing with which of the
        /// three properties is filled.
        /// </summary>
        private BuscarProdutoResponseModel(TipoRetornoBuscaProduto tipoRetorno, IList<ItemVendaAdicionadoResponseModel> itensPesquisa, ItemVendaAdicionadoResponseModel itemAdicionado, ItemVendaAdicionadoResponseModel itemComGrade)
        {
            this.TipoRetorno = tipoRetorno;
            this.ItensPesquisa = itensPesquisa;
            this.ItemAdicionado = itemAdicionado;
            this.ItemComGrade = itemComGrade;
        }

        public bool EhRetornoPesquisa
        {
            get { return TipoRetornoBuscaProduto.Pesquisa == this.TipoRetorno; }
        }

        public bool EhRetornoGrade
        {
            get { return TipoRetornoBuscaProduto.Grade == this.TipoRetorno; }
        }

        public bool EhRetornoAdicionado
        {
            get { return TipoRetornoBuscaProduto.Adicionado == this.TipoRetorno; }
        }

        /// <summary>
        /// The list is stored as given, whether empty or null, and ItemAdicionado and ItemComGrade
        /// stay null.
        /// </summary>
        public static BuscarProdutoResponseModel Pesquisa(IList<ItemVendaAdicionadoResponseModel> itensPesquisa)
        {
            return new BuscarProdutoResponseModel(TipoRetornoBuscaProduto.Pesquisa, itensPesquisa, null, null);
        }

        /// <summary>
        /// Only ItemAdicionado is set here, so EhRetornoAdicionado is the flag to test before
        /// reading it.
        /// </summary>
        public static BuscarProdutoResponseModel Adicionado(ItemVendaAdicionadoResponseModel adicionado)
        {
            return new BuscarProdutoResponseModel(TipoRetornoBuscaProduto.Adicionado, null, adicionado, null);
        }

        public static BuscarProdutoResponseModel Grade(ItemVendaAdicionadoResponseModel itemComGrade)
        {
            return new BuscarProdutoResponseModel(TipoRetornoBuscaProduto.Grade, null, null, itemComGrade);
        }
    }
}
