namespace Belririx.Core.Exceptions
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Classe de Exceção geral que deve ser usada internamente no BASE do PRODUTO.
    /// Possibilita a criação de uma exceção de Sistema esperado.
    /// </summary>
    public sealed class BelririxException : BelririxBaseException<IErroSistemaBelririx>
    {
        /// <summary>
        /// Construtor default para exceções Base Belririx.
        /// Não criar mais nenhum construtor para o BelririxBaseException. Utilize o BelririxException para erros genéricos
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        public BelririxException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.Belririx)
        {    
        }
    }
}
