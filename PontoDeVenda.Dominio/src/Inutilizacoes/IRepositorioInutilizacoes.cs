/*
 * Stores invalidation records and returns them one page at a time, by page number and page size,
 * in a paginated result.
 */
using Varejo.BancoDados;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    public interface IRepositorioInutilizacoes
    {
        ResultadoConsultaPaginada<Inutilizacao> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina);
        void Salvar(Inutilizacao inutilizacao);
    }
}
