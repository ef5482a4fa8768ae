/*
 * Exception type that carries only a message, passed to the base Exception.
 */
using System;

namespace Belririx.Core._4._0.Excecoes
{
    public class ExcecaoPacoteNaoEncontrado : Exception
    {
        public ExcecaoPacoteNaoEncontrado(string message) : base(message)
        {
        }
    }
}
