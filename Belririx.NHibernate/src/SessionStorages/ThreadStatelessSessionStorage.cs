/*
 * Keeps the stateless sessions in a per-thread dictionary, so a session opened on one thread is
 * never returned to another. The getters return null for keys not yet set.
 */
using System;
using System.Collections.Generic;
using NHibernate;

namespace Belririx.NHibernate.SessionStorages
{
    /// <summary>
    /// Stateless counterpart of ThreadSessionStorage: one stateless session per factory key for each
    /// thread.
    /// </summary>
    public class ThreadStatelessSessionStorage
    {
        /// <summary>
        /// A field initializer would run only once for one thread, so the getter creates each
        /// thread's dictionary on first use.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, IStatelessSession> sessoes;

        private static Dictionary<string, IStatelessSession> Sessoes
        {
            get { return sessoes ?? (sessoes = new Dictionary<string, IStatelessSession>()); }
        }

        internal IStatelessSession GetSessionForKey(string key)
        {
            IStatelessSession sessao;
            Sessoes.TryGetValue(key, out sessao);
            return sessao;
        }

        internal void SetSessionForKey(string key, IStatelessSession session)
        {
            // Replaces any session already stored for the key; the previous one is not closed
            // here.
            Sessoes[key] = session;
        }

        internal IEnumerable<IStatelessSession> GetAllSessions()
        {
            return Sessoes.Values;
        }
    }
}
