/*
 * Contract that updates a sale's note numbering inside a unit of work supplied by the caller.
 */
using Belririx.Repositorios;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ControleNumeracao
{
    public interface IGeradorNumeracaoNota
    {
        void AtualizarNumeracao(Venda venda, IUnitOfWork unitOfWork);
    }
}
