namespace Belririx.Core.Exceptions.MDFePack
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema MDFePack, usa o erro de sistema Belririx, pois o do MDFePack temporariamente está no Belririx.Core
    /// O erro de sistema do MDFePack tem algumas facilidades como traduzir e atuar como per dump.
    /// </summary>
    public abstract class MDFePackBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exeções Base MDFePack com valores padrão em tempo de desenvolvimento que podem ser enriquecidos em runtime usando parâmetros.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected MDFePackBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.MDFePack)
        {
        }
    }
}
