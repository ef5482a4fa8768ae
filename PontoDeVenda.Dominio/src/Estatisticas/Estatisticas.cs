using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Estatisticas
{
    /// <summary>
    /// Usage statistics sent to the back office as JSON.
    /// </summary>
    public class Estatisticas
    {
        public Aplicacao Aplicacao { get; set; }

        public long Cnpj { get; set; }

        public TotaisVendaColetada TotaisVendas { get; set; }

        public IList<TotaisFormaPagamento> TotaisFormasPagamento { get; set; }
    }
}
