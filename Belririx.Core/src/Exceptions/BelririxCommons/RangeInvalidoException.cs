/*
 * Exception for a range string that cannot be parsed or that yields no range at all.
 */
using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    public class RangeInvalidoException : BelririxCommonsBaseException
    {
        public RangeInvalidoException(string range)
            : base(ErroBelririxCommonsFactory.RangeInvalido(range))
        {
        }
    }
}
