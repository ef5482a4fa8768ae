/*
 * Follows the InnerException chain to the deepest exception and returns its message. For example,
 * A wrapping B wrapping C gives C's message; an exception with no inner gives its own.
 */
using System;

namespace Varejo.Core.Extensions
{
    public static class ExceptionExtensions
    {
        public static string InnerExceptionMessage(this Exception excecao)
        {
            while (true)
            {
                if (excecao.InnerException == null)
                {
                    return excecao.Message;
                }

                excecao = excecao.InnerException;
            }
        }
    }
}
