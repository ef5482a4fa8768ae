using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.Cancelamentos.Entidades
{
    /// <summary>
    /// Asks for the authorized note of a sale to be cancelled; the outcome comes back in Resultado.
    /// </summary>
    public class ComandoCancelarNota
    {
        public ComandoCancelarNota(Venda venda, string motivo)
        {
            Venda = venda;
            Motivo = motivo;
            Resultado = new ResultadoComando();
        }

        public Venda Venda { get; private set; }

        public string Motivo { get; private set; }

        public ResultadoComando Resultado { get; private set; }
    }
}
