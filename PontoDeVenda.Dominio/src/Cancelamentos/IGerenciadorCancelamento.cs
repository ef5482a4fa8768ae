/*
 * Cancellation coordinator contract. One entry cancels from a command. The other cancels a sale
 * whose numbering went unused, given the operation data and the result already obtained.
 */
using PontoDeVenda.Dominio.Cancelamentos.Entidades;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    public interface IGerenciadorCancelamento
    {
        void Cancelar(ComandoCancelarNota comandoCancelarNota);
        void CancelarVendaComNumeracaoNaoUtilizada(Venda venda, IDadosNotaNaoUtilizada dadosOperacao, IResultadoNotaNaoUtilizada resultadoCancelamento);
    }
}
