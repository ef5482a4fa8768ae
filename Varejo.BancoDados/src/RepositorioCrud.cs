/*
 * Generic CRUD repository over entities keyed by long. The interface fixes the operations, and the
 * class forwards each one to an inherited Repositorio method, adding only the cast of the count to
 * int.
 */
using System;
using System.Collections.Generic;
using Belririx.Core.Dominio.Entidades;
using Belririx.NHibernate.Repositorios;

namespace Varejo.BancoDados
{
    /// <summary>
    /// TEntidade must be a reference type whose identity is a long, matching the long ids taken by
    /// BuscarPorId and Excluir.
    /// </summary>
    public interface IRepositorioCrud<TEntidade> where TEntidade : class, IEntidade<long>
    {
        TEntidade BuscarPorId(long id);

        IList<TEntidade> BuscarTodos();

        IList<TEntidade> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina,
            System.Linq.Expressions.Expression<Func<TEntidade, bool>> filtros);

        int ObterTotalRegistros(System.Linq.Expressions.Expression<Func<TEntidade, bool>> filtros);

        void Salvar(TEntidade entidade);

        void Excluir(long id);
    }

    public class RepositorioCrud<TEntidade> : Repositorio, IRepositorioCrud<TEntidade> where TEntidade : class, IEntidade<long>
    {
        public TEntidade BuscarPorId(long id)
        {
            return Obter<TEntidade>(id);
        }

        public IList<TEntidade> BuscarTodos()
        {
            return ObterTodos<TEntidade>();
        }

        public IList<TEntidade> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina, System.Linq.Expressions.Expression<Func<TEntidade, bool>> filtros)
        {
            // The base qualifier selects the inherited generic overload that shares this method's
            // name.
            return base.BuscarTodosPaginados<TEntidade>(pagina, quantidadeRegistrosPorPagina, filtros);
        }

        public int ObterTotalRegistros(System.Linq.Expressions.Expression<Func<TEntidade, bool>> filtros)
        {
            // The count from Contar is cast to int to fit the interface's return type.
            return (int)Contar(filtros);
        }

        public void Salvar(TEntidade entidade)
        {
            // This adds no checks of its own, so null or already persisted entities are handled
            // however the inherited SalvarOuAtualizar handles them.
            SalvarOuAtualizar(entidade);
        }

        public void Excluir(long id)
        {
            // Deletion is by id only, and whether a missing id fails is decided by the inherited
            // Remover.
            Remover<TEntidade>(id);
        }
    }
}
