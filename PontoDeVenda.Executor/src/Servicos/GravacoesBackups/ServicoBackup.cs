using System.Diagnostics;
using System.Linq;
using PontoDeVenda.Dominio.GravacoesBackups;
using PontoDeVenda.Executor.Models.GravacoesBackups;

namespace PontoDeVenda.Executor.Servicos.GravacoesBackups
{
    /// <summary>
    /// Application service of the backup routes: history, a new backup, and opening the folder that
    /// holds a backup's file.
    /// </summary>
    public class ServicoBackup
    {
        private readonly IGerenciadorBackup gerenciadorBackup;
        private readonly IGeradorBackup geradorBackup;
        private readonly IRepositorioGravacaoBackup repositorioGravacaoBackup;

        public ServicoBackup(IGerenciadorBackup gerenciadorBackup, IGeradorBackup geradorBackup, IRepositorioGravacaoBackup repositorioGravacaoBackup)
        {
            this.gerenciadorBackup = gerenciadorBackup;
            this.geradorBackup = geradorBackup;
            this.repositorioGravacaoBackup = repositorioGravacaoBackup;
        }

        public HistoricoBackupsResponseModel ObterHistorico()
        {
            return new HistoricoBackupsResponseModel
            {
                Backups = gerenciadorBackup.ObterHistorico().Select(g => new GravacaoBackupResponseModel
                {
                    Id = g.Id,
                    DataInicio = g.DataInicio,
                    DataTermino = g.DataTermino,
                    Mensagem = g.Mensagem,
                    NomeArquivo = g.NomeArquivo
                }).ToList()
            };
        }

        /// <summary>
        /// Opens the backup folder with the desktop's file manager; an unknown id opens nothing.
        /// </summary>
        public void AbrirPastaDownload(long idBackup)
        {
            if (repositorioGravacaoBackup.ObterBackup(idBackup) != null)
                Process.Start(geradorBackup.CaminhoDiretorioBackup);
        }

        public void Gerar()
        {
            gerenciadorBackup.Gerar();
        }
    }
}
