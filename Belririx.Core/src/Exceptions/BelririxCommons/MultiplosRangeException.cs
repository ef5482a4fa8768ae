/*
 * Exception for a range string that yields more than one range where ParseRange requires exactly
 * one.
 */
using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    public class MultiplosRangeException : BelririxCommonsBaseException
    {
        public MultiplosRangeException(string range)
            : base(ErroBelririxCommonsFactory.MultiplosRange(range))
        {
        }
    }
}
