namespace Belririx.Core.Exceptions.NFSePack
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema NFSePack, usa o erro de sistema Belririx, pois o do NFSePack temporariamente está no Belririx.Core
    /// O erro de sistema do NFSePack tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class NFSePackBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base NFSePack.
        /// O código de erro deve estar dentro da faixa que começa em 900 e vai até 999, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected NFSePackBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.NFSePack)
        {
        }
    }
}
