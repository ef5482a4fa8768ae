/*
 * Exception for a file missing in Azure storage; the URI goes to error 30031, which quotes it in
 * its description.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.BelririxCommons.IntegracaoCommons
{
    public class ArquivoNaoExisteAzureException : BelririxCommonsBaseException
    {
        public ArquivoNaoExisteAzureException(string uriArquivo)
            : base(ErroBelririxCommonsFactory.ArquivoNaoExisteAzure(uriArquivo))
        {
        }
    }
}
