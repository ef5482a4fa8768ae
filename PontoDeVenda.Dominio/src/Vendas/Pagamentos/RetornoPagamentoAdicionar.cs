namespace PontoDeVenda.Dominio.Vendas.Pagamentos
{
    /// <summary>
    /// The amounts after a payment was added, plus the new payment's id.
    /// </summary>
    public class RetornoPagamentoAdicionar : RetornoPagamento
    {
        public long IdPagamentoVenda { get; set; }
    }
}
