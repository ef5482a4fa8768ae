namespace Belririx.Core.Exceptions.BelririxCommons.XML
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando o Xml não está bem formado ou não segue o shema
    /// </summary>
    public class XmlInvalidoException : BelririxCommonsBaseException
    { 
        /// <summary>
        /// The full content goes into the error, so large documents yield large messages.
        /// </summary>
        public XmlInvalidoException(string conteudo)
            : base(ErroBelririxCommonsFactory.XmlInvalido(conteudo))
        {
        }
    }
}
