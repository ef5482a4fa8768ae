/*
 * Wraps the sales sent in the third phase; the sequence is stored as passed, not enumerated here.
 */
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using System.Collections.Generic;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Fases
{
    public class TerceiraFaseDeEnvio
    {
        public IEnumerable<VendaGalnovanViewModel> Vendas { get; set; }

        public TerceiraFaseDeEnvio(IEnumerable<VendaGalnovanViewModel> vendas)
        {
            this.Vendas = vendas;
        }
    }
}
