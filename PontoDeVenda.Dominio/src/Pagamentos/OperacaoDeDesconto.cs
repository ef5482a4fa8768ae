namespace PontoDeVenda.Dominio.Pagamentos
{
    /// <summary>
    /// A discount on a sale, in reais or in percent; with neither value it clears the discount.
    /// </summary>
    public class OperacaoDeDesconto
    {
        public long IdVenda { get; set; }

        public decimal? ValorEmReais { get; set; }

        public decimal? ValorPercentual { get; set; }
    }
}
