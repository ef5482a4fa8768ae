/*
 * Creates a file transferrer bound to the given address.
 */
namespace PrintService.Dominio.Interfaces
{
    public interface ITransferidorArquivoImpressaoFactory
    {
        ITransferidorArquivo ObterTransferidorArquivoImpressaoGalnovan(string endereco);
    }
}
