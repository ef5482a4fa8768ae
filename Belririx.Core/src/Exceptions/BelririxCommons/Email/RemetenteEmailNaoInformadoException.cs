/*
 * Exception for a missing email sender; it takes no arguments and is built from Belririx Commons
 * error 30008.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.BelririxCommons.Email
{
    public class RemetenteEmailNaoInformadoException : BelririxCommonsBaseException
    {
        public RemetenteEmailNaoInformadoException() : base(ErroBelririxCommonsFactory.RemetenteEmailNaoInformado())
        {
        }
    }
}
