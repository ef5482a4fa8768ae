/*
 * Exception for a printer that is inaccessible or invalid; the name is passed on to error 30013,
 * which quotes it in its description.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.BelririxCommons.Impressao
{
    public class ImpressoraInexistenteInvalidaException : BelririxCommonsBaseException
    {
        public ImpressoraInexistenteInvalidaException(string nomeImpressora)
            : base(ErroBelririxCommonsFactory.ImpressoraInexistenteInvalida(nomeImpressora))
        {
        }
    }
}
