/*
 * Models a sellable product with its tax data (NCM, CEST, ANP, aliquots, tax unit conversion),
 * linked to a unit of measure and a retail transaction. The public constructor marks the product
 * as not integrated and routes the description through AtualizarDescricaoProduto, so the same
 * length limit applies at creation and on later updates. DisponivelVarejo and PrecoVarejo are
 * virtual computed values that derived types can override.
 */
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;

namespace PontoDeVenda.Dominio.Produtos
{
    public class Produto : Entidade, IEntidadeIntegracao
    {
        /// <summary>
        /// Maximum description length, passed to SafeSubstring whenever the description goes
        /// through AtualizarDescricaoProduto.
        /// </summary>
        internal const int TamanhoMaximoDescricao = 120;

        public virtual string Codigo { get; set; }

        public virtual string EAN { get; set; }

        public virtual string Referencia { get; set; }

        public virtual string Descricao { get; set; }

        public virtual string NCM { get; set; }

        public virtual int? CodigoANP { get; set; }

        public virtual string CEST { get; set; }

        public virtual bool Integrada { get; set; }

        public virtual decimal ValorUnitario { get; set; }

        public virtual decimal? PercentualAliquotaPersonalizada { get; set; }

        public virtual decimal? PercentualAliquotaFCP { get; set; }

        public virtual decimal? PercentualReducaoBaseCalculo { get; set; }

        public virtual OrigemMercadoria OrigemMercadoria { get; set; }

        public virtual UnidadeMedida UnidadeMedida { get; set; }

        public virtual TransacaoVarejo TransacaoVarejo { get; set; }

        public virtual UnidadeMedida UnidadeMedidaTributacao { get; set; }

        public virtual string EANTributacao { get; set; }

        public virtual decimal? FatorConversaoUnidadeTributacao { get; set; }

        public virtual string DescricaoANP { get; set; }

        public virtual decimal? PercentualGLP { get; set; }

        public virtual decimal? PercentualGNN { get; set; }

        public virtual decimal? PercentualGNI { get; set; }

        public virtual string CodigoBeneficioFiscal { get; set; }

        /// <summary>
        /// Always true here; only an override changes it.
        /// </summary>
        public virtual bool DisponivelVarejo => true;

        /// <summary>
        /// Retail price equals ValorUnitario unless overridden, so a ValorUnitario of 9.90 gives a
        /// PrecoVarejo of 9.90.
        /// </summary>
        public virtual decimal PrecoVarejo => this.ValorUnitario;

        /// <summary>
        /// Leaves Integrada and Descricao unset, unlike the public constructor.
        /// </summary>
        protected Produto()
        {

        }

        public Produto(string descricao)
        {
            this.Integrada = false;
            this.AtualizarDescricaoProduto(descricao);
        }

        /// <summary>
        /// Assigning Descricao directly through its setter skips this length limit.
        /// </summary>
        public virtual void AtualizarDescricaoProduto(string novaDescricao)
        {
            this.Descricao = novaDescricao.SafeSubstring(TamanhoMaximoDescricao);
        }
    }
}
