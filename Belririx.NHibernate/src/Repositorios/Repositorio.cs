/*
 * Each method builds an NHibernate LINQ, Criteria or session call on the session current at that
 * moment and runs it immediately. Filters, ordering and paging go through Filtrar and Paginar.
 * Deletes and saves only act on the session; nothing here flushes or commits, so that is left to
 * the unit of work around the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Belririx.Core.Dominio.Entidades;
using Belririx.Repositorios;
using NHibernate;
using NHibernate.Criterion;

namespace Belririx.NHibernate.Repositorios
{
    /// <summary>
    /// Generic repository over the current thread's session of the default key; it keeps no state,
    /// so one instance serves every thread. Pages are numbered from 1.
    /// </summary>
    public class Repositorio : IRepositorio
    {
        /// <summary>
        /// Looked up on every access, so each call uses whatever session is current on the calling
        /// thread at that time.
        /// </summary>
        private static ISession Sessao
        {
            get { return NHibernateSessionFactory.CurrentFor(NHibernateSessionFactory.DefaultFactoryKey); }
        }

        /// <summary>
        /// Chained Where calls combine the filters with AND; an empty list returns every row of T.
        /// </summary>
        private static IQueryable<T> Filtrar<T>(IEnumerable<Expression<Func<T, bool>>> filtros) where T : class, IEntidade<long>
        {
            var consulta = Sessao.Query<T>();
            foreach (var filtro in filtros)
                consulta = consulta.Where(filtro);
            return consulta;
        }

        /// <summary>
        /// Pages start at 1: page 3 with size 20 skips 40 rows and takes 20.
        /// </summary>
        private static IList<T> Paginar<T>(IQueryable<T> consulta, int pagina, int tamanhoPagina)
        {
            return consulta.Skip((pagina - 1) * tamanhoPagina).Take(tamanhoPagina).ToList();
        }

        public void Remover<T>(T entity) where T : class, IEntidade<long>
        {
            Sessao.Delete(entity);
        }

        public void Remover<T>(long id) where T : class, IEntidade<long>
        {
            // Load, unlike Get, does not return null for a missing id.
            Sessao.Delete(Sessao.Load<T>(id));
        }

        public void Remover<T>(Expression<Func<T, bool>> condicao) where T : class, IEntidade<long>
        {
            // Loads every match first, then deletes them one at a time through the session.
            foreach (var entidade in BuscarTodos(condicao))
                Sessao.Delete(entidade);
        }

        public IList<T> BuscarTodos<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais, int quantidade) where T : class, IEntidade<long>
        {
            // No order is applied before Take, so which rows come back is up to the database.
            return Filtrar(filtrosAdicionais).Take(quantidade).ToList();
        }

        public IList<T> BuscarTodos<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            return Filtrar(filtrosAdicionais).ToList();
        }

        public IList<T> BuscarTodos<T>(Expression<Func<T, bool>> filtrosAdicionais, int quantidade) where T : class, IEntidade<long>
        {
            return BuscarTodos(new[] { filtrosAdicionais }, quantidade);
        }

        public IList<T> BuscarTodos<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            return BuscarTodos(new[] { filtrosAdicionais });
        }

        public IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            return BuscarTodosPaginados(pagina, tamanhoPagina, new[] { filtrosAdicionais });
        }

        /// <summary>
        /// The first entry, in the dictionary's enumeration order, becomes OrderBy and the rest
        /// ThenBy. For example {Nome: true, Data: false} sorts by Nome ascending, then Data
        /// descending. An empty dictionary pages the unordered query.
        /// </summary>
        public IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, IList<Expression<Func<T, bool>>> filtrosAdicionais,
            IDictionary<Expression<Func<T, object>>, bool> ordenacoes) where T : class, IEntidade<long>
        {
            var consulta = Filtrar(filtrosAdicionais);
            IOrderedQueryable<T> ordenada = null;
            // The value of each entry tells whether that field is sorted ascending.
            foreach (var ordenacao in ordenacoes)
            {
                if (ordenada == null)
                    ordenada = ordenacao.Value ? consulta.OrderBy(ordenacao.Key) : consulta.OrderByDescending(ordenacao.Key);
                else
                    ordenada = ordenacao.Value ? ordenada.ThenBy(ordenacao.Key) : ordenada.ThenByDescending(ordenacao.Key);
            }
            return Paginar(ordenada ?? consulta, pagina, tamanhoPagina);
        }

        public IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            // Ordering by Id keeps pages stable from one call to the next.
            return Paginar(Filtrar(filtrosAdicionais).OrderBy(e => e.Id), pagina, tamanhoPagina);
        }

        public T BuscarUm<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            // No order is applied, so with several matches any one may come back; null when there
            // are none.
            return Sessao.Query<T>().Where(filtrosAdicionais).FirstOrDefault();
        }

        public T Obter<T>(long id) where T : class, IEntidade<long>
        {
            // Get returns null when the id does not exist.
            return Sessao.Get<T>(id);
        }

        public IList<T> ObterTodosPorId<T>(List<long> ids)
        {
            // T has no constraint here, so it must be a mapped entity with a property named Id for
            // the IN restriction.
            return Sessao.CreateCriteria(typeof(T)).Add(Restrictions.In("Id", ids)).List<T>();
        }

        public IList<T> ObterTodos<T>() where T : class, IEntidade<long>
        {
            return Sessao.Query<T>().ToList();
        }

        public T SalvarOuAtualizar<T>(T entity) where T : class, IEntidade<long>
        {
            Sessao.SaveOrUpdate(entity);
            return entity;
        }

        public long Contar<T>() where T : class, IEntidade<long>
        {
            return Sessao.Query<T>().LongCount();
        }

        public IList<T> ObterTodosPaginados<T>(int pagina, int tamanhoPagina) where T : class, IEntidade<long>
        {
            return Paginar(Sessao.Query<T>().OrderBy(e => e.Id), pagina, tamanhoPagina);
        }

        public long Contar<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            return Contar(new[] { filtrosAdicionais });
        }

        /// <summary>
        /// The most recent is the one with the highest id.
        /// </summary>
        public T BuscarMaisRecente<T>(Expression<Func<T, bool>> filtros) where T : class, IEntidade<long>
        {
            return Sessao.Query<T>().Where(filtros).OrderByDescending(e => e.Id).FirstOrDefault();
        }

        public T BuscarMaisRecente<T>(Expression<Func<T, bool>> filtros, Expression<Func<T, object>> ordenacao) where T : class, IEntidade<long>
        {
            return Sessao.Query<T>().Where(filtros).OrderByDescending(ordenacao).FirstOrDefault();
        }

        public IList<T> ObterTodosPaginados<T>(int pagina, int tamanhoPagina, Expression<Func<T, object>> ordenacaoBanco, bool ascendente) where T : class, IEntidade<long>
        {
            var consulta = Sessao.Query<T>();
            return Paginar(ascendente ? consulta.OrderBy(ordenacaoBanco) : consulta.OrderByDescending(ordenacaoBanco), pagina, tamanhoPagina);
        }

        public long Contar<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<long>
        {
            return Filtrar(filtrosAdicionais).LongCount();
        }

        /// <summary>
        /// Returns up to qntResultados entities after ultimoId, in id order.
        /// </summary>
        public IList<T> BuscarEmLote<T>(Expression<Func<T, bool>> restricoes, int qntResultados, long ultimoId) where T : class, IEntidade<long>
        {
            // Keyset paging: start with ultimoId 0 to cover positive ids, pass the last id
            // returned as the next ultimoId, and stop on an empty list.
            return Sessao.Query<T>().Where(restricoes).Where(e => e.Id > ultimoId).OrderBy(e => e.Id).Take(qntResultados).ToList();
        }
    }
}
