namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Basicamente quando acessado, deve levar o assembly na OUTPUT/BIN
    /// </summary>
    public class AssemblyNaoEncontradoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa a nova instância da exceção que representa o erro que ocorre quando a classe <see cref="Assembly"/> não pode ser carregada.
        /// </summary>
        public AssemblyNaoEncontradoException(string caminhoCompletoAssembly)
            : base(ErroBelririxCommonsFactory.AssemblyNaoEncontrado(caminhoCompletoAssembly))
        {
        }
    }
}
