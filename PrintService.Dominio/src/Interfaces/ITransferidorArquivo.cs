/*
 * Fetches a named file as bytes, or deletes it by name.
 */
namespace PrintService.Dominio.Interfaces
{
    public interface ITransferidorArquivo
    {
        byte[] Transferir(string nomeArquivo);

        void Excluir(string nomeArquivo);
    }
}
