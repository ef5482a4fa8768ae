namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    /// <summary>
    /// Payment amounts of a sale as stored.
    /// </summary>
    public class ValoresPagamentoVenda
    {
        public decimal? ValorTroco { get; set; }
    }
}
