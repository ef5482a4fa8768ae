namespace PontoDeVenda.Dominio.GravacoesBackups
{
    /// <summary>
    /// The file of a recorded backup.
    /// </summary>
    public class GravacaoBackupArquivos
    {
        public long IdBackup { get; set; }

        public string NomeArquivo { get; set; }
    }
}
