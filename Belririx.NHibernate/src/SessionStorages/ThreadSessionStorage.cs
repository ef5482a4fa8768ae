using System;
using System.Collections.Generic;
using NHibernate;

namespace Belririx.NHibernate.SessionStorages
{
    /// <summary>
    /// Keeps one session per factory key for each thread, so every thread works on its own session.
    /// </summary>
    public class ThreadSessionStorage
    {
        [ThreadStatic]
        private static Dictionary<string, ISession> sessoes;

        private static Dictionary<string, ISession> Sessoes
        {
            get { return sessoes ?? (sessoes = new Dictionary<string, ISession>()); }
        }

        internal ISession GetSessionForKey(string key)
        {
            ISession sessao;
            Sessoes.TryGetValue(key, out sessao);
            return sessao;
        }

        internal void SetSessionForKey(string key, ISession session)
        {
            Sessoes[key] = session;
        }

        internal IEnumerable<ISession> GetAllSessions()
        {
            return Sessoes.Values;
        }
    }
}
