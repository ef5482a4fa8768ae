using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    /// <summary>
    /// Asks for a sale's note to be cancelled or its number voided; the outcome comes back in
    /// Resultado.
    /// </summary>
    public class ComandoCancelarOuInutilizarVenda
    {
        public ComandoCancelarOuInutilizarVenda(Venda venda, string motivo)
        {
            Venda = venda;
            Motivo = motivo;
        }

        public Venda Venda { get; private set; }

        public string Motivo { get; private set; }

        public IResultadoNotaNaoUtilizada Resultado { get; set; }
    }
}
