/*
 * Exception for a print service connection that does not exist. It is built from the service
 * identifier and validated against the commons error range.
 */
using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.PrintService
{
    using Belririx.Core.Exceptions.BelririxCommons;

    public class ConexaoPrintServiceInexistenteException : BelririxCommonsBaseException
    {
        public ConexaoPrintServiceInexistenteException(string identificadorPrintService)
            : base(ErroBelririxCommonsFactory.ConexaoPrintServiceInexistente(identificadorPrintService))
        {
        }
    }
}
