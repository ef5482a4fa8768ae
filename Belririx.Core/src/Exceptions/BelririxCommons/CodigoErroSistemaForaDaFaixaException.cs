namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Raised when an error code falls outside the range its exception family requires; the range
    /// is passed as text.
    /// </summary>
    public class CodigoErroSistemaForaDaFaixaException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa uma instância da exceção indicando que o código passado para o gerador de sistema está fora da faixa permitida para aquela exceção.
        /// </summary>
        /// <param name="faixaCodigoErro">Faixa de número de erro correta para lançamento da exceção.</param>
        public CodigoErroSistemaForaDaFaixaException(string faixaCodigoErro)
            : base(ErroBelririxCommonsFactory.CodigoErroForaDaFaixa(faixaCodigoErro))
        {
        }
    }
}
