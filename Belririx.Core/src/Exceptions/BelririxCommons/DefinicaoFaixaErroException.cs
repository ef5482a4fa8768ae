using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    /// <summary>
    /// Uses a preset error definition, so the constructor takes no arguments.
    /// </summary>
    public class DefinicaoFaixaErroException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa a classe com uma definição de erro pré-definida indicando que a faixa de erro não pode ser indefinida na paginação.
        /// </summary>
        public DefinicaoFaixaErroException()
            : base(ErroBelririxCommonsFactory.DefinicaoFaixaErro())
        {
        }
    }
}
