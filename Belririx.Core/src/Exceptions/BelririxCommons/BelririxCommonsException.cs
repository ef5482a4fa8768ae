namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Exceções BelririxCommons que recebem o erro de sistema customizado
    /// </summary>
    public class BelririxCommonsException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Used for custom errors; the code must still fall within the commons range.
        /// </summary>
        public BelririxCommonsException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx)
        { }
    }
}
