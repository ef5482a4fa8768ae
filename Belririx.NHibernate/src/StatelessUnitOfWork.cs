/*
 * Counts, per thread and per key, how many stateless units are open. Only the outermost unit,
 * created when none is open and no transaction is active, closes the stateless session on
 * Finalizar. Transactions are joined when one is already active; otherwise one is begun and
 * committed around the work.
 */
using System;
using System.Collections.Generic;
using Belririx.Repositorios;
using NHibernate;

namespace Belririx.NHibernate
{
    /// <summary>
    /// Stateless counterpart of UnitOfWork, on the current thread's stateless session for its key.
    /// </summary>
    internal class StatelessUnitOfWork : IStatelessUnitOfWork
    {
        [ThreadStatic]
        private static Dictionary<string, int> abertos;

        private readonly string key;
        private readonly bool dono;
        private bool finalizado;

        public StatelessUnitOfWork(string key)
        {
            this.key = key;
            if (abertos == null)
                abertos = new Dictionary<string, int>();
            int quantidade;
            abertos.TryGetValue(key, out quantidade);
            // Outer unit: count 0, so dono is true. A nested unit sees count 1 and is not the
            // owner, so its Finalizar only lowers the count.
            dono = quantidade == 0 && !TransacaoAtiva(NHibernateSessionFactory.CurrentStatelessFor(key));
            abertos[key] = quantidade + 1;
        }

        private static bool TransacaoAtiva(IStatelessSession sessao)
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

        public R ExecutarEmTransacao<R>(Func<R> func)
        {
            var sessao = NHibernateSessionFactory.CurrentStatelessFor(key);
            // Inside an active transaction the work just runs, leaving the commit to whoever began
            // it.
            if (TransacaoAtiva(sessao))
                return func();

            using (var transacao = sessao.BeginTransaction())
            {
                // If func throws, Commit is skipped and the transaction is left to its Dispose.
                var retorno = func();
                transacao.Commit();
                return retorno;
            }
        }

        public void Finalizar()
        {
            // Makes a second call, such as Dispose after Finalizar, a no-op, so the count is
            // lowered only once.
            if (finalizado)
                return;
            finalizado = true;
            abertos[key]--;
            if (dono)
                NHibernateSessionFactory.FecharSessaoStateless(key);
        }

        public void Dispose()
        {
            Finalizar();
        }
    }
}
