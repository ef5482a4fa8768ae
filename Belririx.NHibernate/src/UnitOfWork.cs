using System;
using System.Collections.Generic;
using Belririx.Core.Dominio.Entidades;
using Belririx.Repositorios;
using NHibernate;

namespace Belririx.NHibernate
{
    /// <summary>
    /// Works on the current thread's session for its key. Only the outermost unit of work on a
    /// thread, started outside a transaction, closes the session when finished; inner ones and
    /// transactions already open are joined.
    /// </summary>
    internal class UnitOfWork : IUnitOfWork
    {
        [ThreadStatic]
        private static Dictionary<string, int> abertos;

        private readonly string key;
        private readonly bool dono;
        private bool finalizado;

        public UnitOfWork(string key)
        {
            this.key = key;
            if (abertos == null)
                abertos = new Dictionary<string, int>();
            int quantidade;
            abertos.TryGetValue(key, out quantidade);
            dono = quantidade == 0 && !TransacaoAtiva(NHibernateSessionFactory.CurrentFor(key));
            abertos[key] = quantidade + 1;
        }

        private static bool TransacaoAtiva(ISession sessao)
        {
            var transacao = sessao.GetCurrentTransaction();
            return transacao != null && transacao.IsActive;
        }

        public void ExecutarEmTransacao(Action action)
        {
            ExecutarEmTransacao<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Commits when func returns; an exception rolls the transaction back and propagates.
        /// </summary>
        public R ExecutarEmTransacao<R>(Func<R> func)
        {
            var sessao = NHibernateSessionFactory.CurrentFor(key);
            if (TransacaoAtiva(sessao))
                return func();

            using (var transacao = sessao.BeginTransaction())
            {
                var retorno = func();
                transacao.Commit();
                return retorno;
            }
        }

        public void Evict<T>(T entidade) where T : Entidade
        {
            NHibernateSessionFactory.CurrentFor(key).Evict(entidade);
        }

        public void Finalizar()
        {
            if (finalizado)
                return;
            finalizado = true;
            abertos[key]--;
            if (dono)
                NHibernateSessionFactory.FecharSessao(key);
        }

        public void Dispose()
        {
            Finalizar();
        }
    }
}
