/*
 * Gathers the usage statistics for one call: a fixed application tag, the company's CNPJ, and the
 * sales and payment totals computed by the sales repository. The call needs a saved company,
 * because its CNPJ is read directly.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;

namespace PontoDeVenda.Dominio.Estatisticas
{
    /// <summary>
    /// Totals of the notes issued (authorized or in contingency) and of their payments, for the
    /// configured company.
    /// </summary>
    internal class ColetorEstatisticas : IColetorEstatisticas
    {
        private readonly IRepositorioVendas repositorioVendas;
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public ColetorEstatisticas(IRepositorioVendas repositorioVendas, IRepositorioEmpresa repositorioEmpresa)
        {
            this.repositorioVendas = repositorioVendas;
            this.repositorioEmpresa = repositorioEmpresa;
        }

        public Estatisticas ColetarEstatisticas()
        {
            return new Estatisticas
            {
                Aplicacao = Aplicacao.VarejoGratuito,
                Cnpj = repositorioEmpresa.ObterEmpresa().Cnpj,
                TotaisVendas = repositorioVendas.ObterTotaisDeVendasPorSerie(),
                TotaisFormasPagamento = repositorioVendas.ObterTotaisPagamentoPorFormaDePagamento()
            };
        }
    }
}
