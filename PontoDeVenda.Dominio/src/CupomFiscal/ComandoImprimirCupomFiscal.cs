using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.CupomFiscal
{
    /// <summary>
    /// Asks for a sale's receipt to be printed; the printer reports the outcome in Resultado.
    /// </summary>
    public class ComandoImprimirCupomFiscal
    {
        private ComandoImprimirCupomFiscal(Venda venda, bool imprimirViaEstabelecimento, bool ehImpressaoDeTeste)
        {
            Venda = venda;
            ImprimirViaEstabelecimento = imprimirViaEstabelecimento;
            EhImpressaoDeTeste = ehImpressaoDeTeste;
            Resultado = new ResultadoComando();
        }

        public Venda Venda { get; private set; }

        /// <summary>
        /// Also print the establishment's copy.
        /// </summary>
        public bool ImprimirViaEstabelecimento { get; private set; }

        public bool EhImpressaoDeTeste { get; private set; }

        public ResultadoComando Resultado { get; private set; }

        public static ComandoImprimirCupomFiscal Novo(Venda venda, bool imprimirViaEstabelecimento)
        {
            return new ComandoImprimirCupomFiscal(venda, imprimirViaEstabelecimento, false);
        }

        /// <summary>
        /// A print test of the printer settings, with a sample sale.
        /// </summary>
        public static ComandoImprimirCupomFiscal NovoTeste(Venda venda)
        {
            return new ComandoImprimirCupomFiscal(venda, false, true);
        }

        public void Sucesso()
        {
            Resultado.Sucesso();
        }

        public void Falhou(string motivo)
        {
            Resultado.Falha(motivo);
        }
    }
}
