/*
 * Collects current and total quantities per metric type for one company. Create it with the CNPJ,
 * then call AdicionarMetrica once per measurement to append a MetricaViewModel.
 */
using System.Collections.Generic;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class MetricasViewModel
    {
        public long CnpjEmpresa { get; set; }

        public IList<MetricaViewModel> Metricas { get; set; }

        public MetricasViewModel(long cnpjEmpresa)
        {
            this.CnpjEmpresa = cnpjEmpresa;
            // The list starts empty, so a report with no calls sends an empty list rather than
            // null.
            this.Metricas = new List<MetricaViewModel>();
        }

        /// <summary>
        /// Appends in call order without merging, so two calls with the same tipo leave two
        /// entries.
        /// </summary>
        public void AdicionarMetrica(TipoMetrica tipo, int quantidadeAtual, int quantidadeTotal)
        {
            var metrica = new MetricaViewModel(tipo, quantidadeAtual, quantidadeTotal);
            Metricas.Add(metrica);
        }
    }

    public class MetricaViewModel
    {
        public MetricaViewModel(TipoMetrica tipoTotal, int quantidadeAtual, int quantidadeTotal)
        {
            this.TipoTotal = tipoTotal;
            this.QuantidadeAtual = quantidadeAtual;
            this.QuantidadeTotal = quantidadeTotal;
        }

        public TipoMetrica TipoTotal { get; set; }

        public int QuantidadeAtual { get; set; }

        public int QuantidadeTotal { get; set; }
    }
}
