namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando o nó xml informado não é encontrado
    /// </summary>
    public class NoXmlNaoEncontradoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Identifies the missing node by its XPath expression.
        /// </summary>
        public NoXmlNaoEncontradoException(string xPathDoNo)
            : base(ErroBelririxCommonsFactory.NoXmlNaoEncontradoException(xPathDoNo))
        {
        }
    }
}
