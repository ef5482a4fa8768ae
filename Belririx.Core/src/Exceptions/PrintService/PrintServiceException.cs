namespace Belririx.Core.Exceptions.PrintService
{
    using Belririx.Core.Erro;
    using Belririx.Core.Exceptions.BelririxCommons;

    /// <summary>
    /// Possibilita a criação de uma exceção de PrintService, usa o erro de sistema Belririx, pois o do PrintService temporariamente está no Belririx.Core
    /// O erro de sistema do PrintService tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public class PrintServiceException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Accepts any error, but the code must still fall in the commons range or construction
        /// fails.
        /// </summary>
        public PrintServiceException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx)
        { 
        }
    }
}
