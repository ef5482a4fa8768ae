namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando o diretório informado não existe
    /// </summary>
    public class DiretorioNaoEncontradoException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa a nova instância da exceção indicando que a operação solicitada não foi executada porque o diretorio informado não existe.
        /// </summary>
        /// <param name="caminhoDiretorio">Caminho desejado na operação realizada sobre o diretório solicitado.</param>
        /// <param name="descricaoOperacaoRealizada">Descrição da operação que estava sendo realizada.</param>
        public DiretorioNaoEncontradoException(string caminhoDiretorio, string descricaoOperacaoRealizada)
            : base(ErroBelririxCommonsFactory.DiretorioNaoEncontrado(caminhoDiretorio, descricaoOperacaoRealizada))
        { }
    }
}
