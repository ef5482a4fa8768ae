namespace Belririx.Core.Exceptions.NFePack
{
    using Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema NFePack, usa o erro de sistema Belririx, pois o do NFePack temporariamente está no Belririx.Core
    /// O erro de sistema do NFePack tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class NFePackBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base NFePack com valores padrão em tempo de desenvolvimento que podem ser enriquecidos em runtime usando parâmetros.
        /// O código de erro deve estar dentro da faixa que começa em 550 e vai até 599, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected NFePackBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.NFePack)
        {
        }
    }
}
