/*
 * Stores values under a string key for the current request or call. While a web request is active
 * they go into HttpContext.Current.Items; otherwise they go into CallContext. The overloads that
 * take only a type use typeof(T).Name as the key, so types sharing a simple name share one slot.
 */
using System.Web;
using System.Runtime.Remoting.Messaging;

namespace Belririx.Core.Threads
{
    public class ThreadContext
    {
        public static void SetarValor<T>(T valor)
        {
            SetarValor(typeof(T).Name, valor);
        }

        public static void SetarValor<T>(string key, T valor)
        {
            if (IsInWebContext())
            {
                HttpContext.Current.Items[key] = valor;
            }
            else
            {
                CallContext.SetData(key, valor);
            }
        }

        public static T ObterValor<T>()
        {
            return ObterValor<T>(typeof(T).Name);
        }

        /// <summary>
        /// A missing key yields null, and the cast then throws when T is a value type.
        /// </summary>
        public static T ObterValor<T>(string key)
        {
            if (IsInWebContext())
            {
                return (T)HttpContext.Current.Items[key];
            }
            else
            {
                return (T)CallContext.GetData(key);
            }
        }

        /// <summary>
        /// Removal stores null instead of deleting the entry.
        /// </summary>
        public static void RemoverValor(string key)
        {
            if (IsInWebContext())
            {
                HttpContext.Current.Items[key] = null;
            }
            else
            {
                CallContext.SetData(key, null);
            }
        }

        private static bool IsInWebContext()
        {
            return HttpContext.Current != null;
        }
    }
}
