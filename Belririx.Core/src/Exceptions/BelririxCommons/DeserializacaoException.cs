using System;
using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    /// <summary>
    /// Quando na Deserializacao ocorrer algum erro do lado do Belririx.Core
    /// </summary>
    public class DeserializacaoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Takes the exception object itself, not just its message, and passes it to the factory.
        /// </summary>
        public DeserializacaoException(string tipoObjeto, Exception excecao)
            : base(ErroBelririxCommonsFactory.Deserializacao(tipoObjeto, excecao))
        {
        }
    }
}
