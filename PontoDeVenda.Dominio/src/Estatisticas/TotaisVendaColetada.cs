namespace PontoDeVenda.Dominio.Estatisticas
{
    /// <summary>
    /// How many notes were issued and for how much.
    /// </summary>
    public class TotaisVendaColetada
    {
        public long QuantidadeVendas { get; set; }

        public decimal ValorTotal { get; set; }
    }
}
