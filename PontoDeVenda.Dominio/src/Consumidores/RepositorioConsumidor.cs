/*
 * Consumer queries built on RepositorioCrud: exact lookups by CPF/CNPJ or by foreign id, a name
 * search with paging and a matching count, and duplicate checks on the document number.
 */
using System.Collections.Generic;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Consumidores
{
    /// <summary>
    /// Pages are numbered from 1, as the base repository counts them.
    /// </summary>
    internal class RepositorioConsumidor : RepositorioCrud<Consumidor>, IRepositorioConsumidor
    {
        public Consumidor BuscarPorCpfOuCnpj(long filtro)
        {
            // The number must be an exact match. Formatting is not considered, because the value
            // is a number.
            return BuscarUm<Consumidor>(c => c.CpfCnpj == filtro);
        }

        public Consumidor BuscarPorIdEstrangeiro(string idEstrangeiro)
        {
            return BuscarUm<Consumidor>(c => c.IdEstrangeiro == idEstrangeiro);
        }

        public IList<Consumidor> BuscarPorNomeComPaginacao(int pagina, int quantidadeItensPorPagina, string nomeProcurado)
        {
            // Contains becomes a substring match in the query.
            // ObterQuantidadeDeConsumidoresComNome uses the same predicate, so its count matches
            // the total of this paged search.
            return BuscarTodosPaginados<Consumidor>(pagina, quantidadeItensPorPagina, c => c.Nome.Contains(nomeProcurado));
        }

        public IList<Consumidor> BuscarComPaginacao(int pagina, int quantidadeItensPagina)
        {
            return ObterTodosPaginados<Consumidor>(pagina, quantidadeItensPagina);
        }

        public long ObterQuantidadeDeConsumidoresComNome(string nomeProcurado)
        {
            return Contar<Consumidor>(c => c.Nome.Contains(nomeProcurado));
        }

        public long SalvarConsumidor(Consumidor consumidor)
        {
            SalvarOuAtualizar(consumidor);
            // The Id is read after the save, so callers get the id of the stored row.
            return consumidor.Id;
        }

        public long ContarConsumidores()
        {
            return Contar<Consumidor>();
        }

        public bool JahExisteUmConsumidorCadastrado(long cnpj)
        {
            return Contar<Consumidor>(c => c.CpfCnpj == cnpj) > 0;
        }

        /// <summary>
        /// Excludes the consumer itself when editing. For example, consumer 5 keeping number 123
        /// counts rows with CpfCnpj 123 and Id other than 5, finds 0, and is not reported as a
        /// duplicate.
        /// </summary>
        public bool JahExisteUmConsumidorCadastrado(long id, long cnpj)
        {
            return Contar<Consumidor>(c => c.CpfCnpj == cnpj && c.Id != id) > 0;
        }
    }
}
