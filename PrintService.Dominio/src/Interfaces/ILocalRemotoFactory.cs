/*
 * Gives a listing of the remote location at the given address.
 */
namespace PrintService.Dominio.Interfaces
{
    public interface ILocalRemotoFactory
    {
        ILocalRemoto ObterArtefatosImpressaoGalnovan(string endereco);
    }
}
