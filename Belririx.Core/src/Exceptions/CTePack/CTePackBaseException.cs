namespace Belririx.Core.Exceptions.CTePack
{
    using Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema CTePackBaseException, usa o erro de sistema Belririx, pois o do CTePack temporariamente está no Belririx.Core
    /// O erro de sistema do CTePack tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class CTePackBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base CTePack com valores padrão em tempo de desenvolvimento que podem ser enriquecidos em runtime usando parâmetros.
        /// O código de erro deve estar dentro da faixa que começa em 450 e vai até 499, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected CTePackBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.CTePack)
        {
        }
    }
}
