/*
 * Exception for content that could not be deserialized. The factory builds the error from the
 * rejected content and the failure message, and the code is checked against the commons range.
 */
namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Quando na Deserializacao ocorrer algum erro
    /// </summary>
    public class ConteudoParaDeserializacaoInvalidoException : BelririxCommonsBaseException
    {
        public ConteudoParaDeserializacaoInvalidoException(string conteudo, string mensagemDeErroExcecao)
            : base(ErroBelririxCommonsFactory.ConteudoParaDeserializacaoInvalido(conteudo, mensagemDeErroExcecao))
        {
        }
    }
}
