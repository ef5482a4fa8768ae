/*
 * Base for EdocsPack exceptions: passes the given error to BelririxBaseException along with the
 * EdocsPack range, 70001 to 70999.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.EdocsPack
{
    public abstract class EdocsPackBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        protected EdocsPackBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.EdocsPack)
        {
        }
    }
}
