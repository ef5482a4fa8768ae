using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.BelririxCommons.XML
{
    /// <summary>
    /// Raised when an XPath expression cannot be applied to the given XML, carrying Belririx Commons
    /// error 30039.
    /// </summary>
    public class XPathInvalidoException : BelririxCommonsBaseException
    {
        public XPathInvalidoException(string xPath, string xml)
            : base(ErroBelririxCommonsFactory.XPathInvalido(xPath, xml))
        {
        }
    }
}
