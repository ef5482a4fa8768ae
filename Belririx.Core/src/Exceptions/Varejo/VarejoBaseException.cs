namespace Belririx.Core.Exceptions.Varejo
{
    using Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema Varejo, usa o erro de sistema Belririx, pois o do Varejo temporariamente está no Belririx.Core
    /// O erro de sistema do Varejo tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class VarejoBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base Varejo com valores padrão em tempo de desenvolvimento que podem ser enriquecidos em runtime usando parâmetros.
        /// O código de erro deve estar dentro da faixa que começa em 700 e vai até 799, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected VarejoBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.Varejo)
        {
        }
    }
}
