/*
 * Groups the second-phase payload into transactions, products, consumers and sellers, each a
 * sequence of view models for the same send.
 */
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using System.Collections.Generic;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Fases
{
    public class SegundaFaseDeEnvio
    {
        public IEnumerable<TransacaoGalnovanViewModel> Transacoes { get; set; }

        public IEnumerable<ProdutoGalnovanViewModel> Produtos { get; set; }

        public IEnumerable<ConsumidorGalnovanViewModel> Consumidores { get; set; }

        public IEnumerable<VendedorGalnovanViewModel> Vendedores { get; set; }

        /// <summary>
        /// The parameters come in a different order from the properties. The sequences are stored
        /// as given, so a lazy query runs only when it is read.
        /// </summary>
        public SegundaFaseDeEnvio(
            IEnumerable<ProdutoGalnovanViewModel> produtos,
            IEnumerable<ConsumidorGalnovanViewModel> consumidores,
            IEnumerable<VendedorGalnovanViewModel> vendedores,
            IEnumerable<TransacaoGalnovanViewModel> transacoes)
        {
            this.Transacoes = transacoes;
            this.Produtos = produtos;
            this.Consumidores = consumidores;
            this.Vendedores = vendedores;
        }
    }
}
