/*
 * Domain exception carrying a message, optionally wrapping the underlying cause.
 */
using System;

namespace NotaConsumidor.Dominio.Erros
{
    public class NotaDoConsumidorException : Exception
    {
        public NotaDoConsumidorException(string mensagem)
            : base(mensagem)
        {
        }

        /// <summary>
        /// Passes the cause to base, exposing it as InnerException.
        /// </summary>
        public NotaDoConsumidorException(string mensagem, Exception excecao)
            : base(mensagem, excecao)
        {
        }
    }
}
