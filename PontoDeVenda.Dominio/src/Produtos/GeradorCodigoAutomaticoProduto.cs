using System.Linq;

namespace PontoDeVenda.Dominio.Produtos
{
    /// <summary>
    /// The next code is one more than the highest numeric code in use, starting at 1.
    /// </summary>
    internal class GeradorCodigoAutomaticoProduto : IGeradorCodigoAutomaticoProduto
    {
        private readonly IRepositorioProdutos repositorioProdutos;

        public GeradorCodigoAutomaticoProduto(IRepositorioProdutos repositorioProdutos)
        {
            this.repositorioProdutos = repositorioProdutos;
        }

        public string GerarCodigoProduto()
        {
            long codigo;
            var maiorCodigo = repositorioProdutos.ObterTodos()
                .Select(p => long.TryParse(p.Codigo, out codigo) ? codigo : 0)
                .DefaultIfEmpty(0)
                .Max();

            return (maiorCodigo + 1).ToString();
        }
    }
}
