using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.BelririxCommons
{
    /// <summary>
    /// Indica que uma funcionaliddade solicitada pelo produto está com a assinatura vencida.
    /// </summary>
    public class FuncionalidadeIndisponivelException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa uma nova instância da exceção que representa o erro que ocorre quando o <see cref="Licenca"/> de uma funcionalidade da área de sistema for vencida.
        /// </summary>
        /// <remarks>
        /// Sistema deve vir precedido do prefixo "Nova" caso seja multirelease, exemplo <b>"Nova Comerce"</b>.
        /// </remarks>
        /// <param name="sistema"></param>
        /// <param name="nomeDaFuncionalidade"></param>
        public FuncionalidadeIndisponivelException(string sistema, string nomeDaFuncionalidade)
            : base(ErroBelririxCommonsFactory.FuncionalidadeIndisponivel(sistema, nomeDaFuncionalidade))
        {
        }
    }
}
