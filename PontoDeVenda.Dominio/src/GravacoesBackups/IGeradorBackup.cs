/*
 * Contract that writes a backup and exposes the backup directory path.
 */
namespace PontoDeVenda.Dominio.GravacoesBackups
{
    public interface IGeradorBackup
    {
        void GerarBackup();
        string CaminhoDiretorioBackup { get; }
    }

}
