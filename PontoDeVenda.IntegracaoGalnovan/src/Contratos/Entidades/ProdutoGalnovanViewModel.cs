/*
 * Maps a product into the record sent in the second phase, stamped with the company CNPJ. Most
 * fields are copied straight across. The unit of measure gets a default, and when the product has
 * a retail transaction, it is nested as its own view model carrying the same CNPJ.
 */
using PontoDeVenda.Dominio.Produtos;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class ProdutoGalnovanViewModel
    {
        public readonly long IdEntidade;

        public ProdutoGalnovanViewModel(Produto produto, long cnpjEmpresa)
        {
            this.IdEntidade = produto.Id;
            this.CnpjEmpresa = cnpjEmpresa;
            this.Codigo = produto.Codigo;
            this.CEST = produto.CEST;
            this.NCM = produto.NCM;
            this.CodigoEAN = produto.EAN;
            this.Descricao = produto.Descricao;
            // The origin enum goes out as its numeric value.
            this.OrigemMercadoria = (int)produto.OrigemMercadoria;
            this.ValorUnitario = produto.ValorUnitario;

            // Falls back to "Un" when the product has no unit or the unit has no description. An
            // empty description is kept as it is.
            if (produto.UnidadeMedida == null || produto.UnidadeMedida.Descricao == null)
                this.UnidadeMedida = "Un";
            else
                this.UnidadeMedida = produto.UnidadeMedida.Descricao;

            this.CodigoBeneficioFiscal = produto.CodigoBeneficioFiscal;

            this.Referencia = produto.Referencia;
            // The ANP fields and the percentage fields are nullable and are copied unchanged,
            // nulls included.
            this.CodigoANP = produto.CodigoANP;
            this.DescricaoANP = produto.DescricaoANP;
            this.PercentualGLP = produto.PercentualGLP;
            this.PercentualGNN = produto.PercentualGNN;
            this.PercentualGNI = produto.PercentualGNI;
            this.PercentualAliquotaPersonalizada = produto.PercentualAliquotaPersonalizada;
            this.PercentualReducaoBaseCalculo = produto.PercentualReducaoBaseCalculo;

            // Without a retail transaction, TransacaoViewModel stays null. With one, it is built
            // with the same cnpjEmpresa, so the nested record also carries the company.
            if(produto.TransacaoVarejo != null)
                this.TransacaoViewModel = new TransacaoGalnovanViewModel(produto.TransacaoVarejo, cnpjEmpresa);
        }

        public long CnpjEmpresa { get; set; }

        public string Codigo { get; set; }

        public string CEST { get; set; }

        public string NCM { get; set; }

        public string CodigoEAN { get; set; }

        public string Descricao { get; set; }

        public int OrigemMercadoria { get; set; }

        public decimal ValorUnitario { get; set; }

        public string UnidadeMedida { get; set; }

        public string CodigoBeneficioFiscal { get; set; }

        public string Referencia { get; set; }

        public int? CodigoANP { get; set; }

        public string DescricaoANP { get; set; }

        public decimal? PercentualGLP { get; set; }

        public decimal? PercentualGNN { get; set; }

        public decimal? PercentualGNI { get; set; }

        public decimal? PercentualAliquotaPersonalizada { get; set; }

        public decimal? PercentualReducaoBaseCalculo { get; set; }

        public TransacaoGalnovanViewModel TransacaoViewModel { get; set; }
    }
}
