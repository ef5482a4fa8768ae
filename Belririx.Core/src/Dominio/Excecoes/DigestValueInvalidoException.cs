using System;

namespace Belririx.Core.Dominio.Excecoes
{
    /// <summary>
    /// Exceção lançada quando o digest value é inválido.
    /// </summary>
    public class DigestValueInvalidoException : Exception
    {
        /// <summary>
        /// A plain Exception, not a Belririx error type, so it carries no code or range.
        /// </summary>
        public DigestValueInvalidoException(string message)
            : base(message)
        {
        }
    }
}
