namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando a assinatura digital do xml é inválida
    /// </summary>
    public class AssinaturaDigitalInvalidaException : BelririxCommonsBaseException
    {
        /// <summary>
        /// The xml content is passed to the error factory, so the message may carry the whole
        /// document.
        /// </summary>
        public AssinaturaDigitalInvalidaException(string xml)
            : base(ErroBelririxCommonsFactory.AssinaturaDigitalInvalida(xml))
        {
        }
    }
}
