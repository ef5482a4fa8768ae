namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema Common, usa o erro de sistema Belririx, pois o common temporariamente está no Belririx.Core
    /// O erro de sistema do commons tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class BelririxCommonsBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base Belririx.
        /// O código de erro deve estar dentro da faixa que começa em 1 e vai até 99, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected BelririxCommonsBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.BelririxCommons)
        { }
    }
}
