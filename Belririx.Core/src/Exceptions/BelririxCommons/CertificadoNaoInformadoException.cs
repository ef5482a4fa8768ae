namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando não foi informado o certificado
    /// </summary>
    public class CertificadoNaoInformadoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Takes no arguments; the factory supplies the whole error definition.
        /// </summary>
        public CertificadoNaoInformadoException()
            : base(ErroBelririxCommonsFactory.CertificadoNaoInformadoException())
        {
        }
    }
}
