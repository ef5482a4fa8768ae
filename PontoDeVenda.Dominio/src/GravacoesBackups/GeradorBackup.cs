/*
 * Makes database backups as SQL dump files and keeps a history row for each run. A run first saves
 * the row, then runs mysqldump into the Backups folder beside the executable, then saves the row
 * again with its outcome. After that it prunes backups older than the configured number of days,
 * removing both the file and the row.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using PontoDeVenda.Dominio.Configuracoes;
using Varejo.BancoDados.Setup;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    /// <summary>
    /// Dumps the database with mysqldump into the backup folder beside the application and records
    /// each run. Backups older than the configured number of days are deleted with their files.
    /// </summary>
    internal class GeradorBackup : IGeradorBackup
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRepositorioGravacaoBackup repositorioGravacaoBackup;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public GeradorBackup(IRepositorioGravacaoBackup repositorioGravacaoBackup, IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioGravacaoBackup = repositorioGravacaoBackup;
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        /// <summary>
        /// The folder is derived from the application base directory on every access, so the backup
        /// and pruning paths always agree.
        /// </summary>
        public string CaminhoDiretorioBackup => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backups");

        public void GerarBackup()
        {
            // CreateDirectory does nothing when the folder already exists, so this is safe on
            // every run.
            Directory.CreateDirectory(CaminhoDiretorioBackup);
            // The timestamp goes down to the second. A run at 14:05:09 gives backup_, then the
            // 8-digit date, then _140509.sql, so two runs within the same second would produce the
            // same name.
            var gravacao = new GravacaoBackup(string.Format("backup_{0:yyyyMMdd_HHmmss}.sql", DateTime.Now));
            // The first save records the run before the dump starts, so a run that crashes still
            // leaves a row with no end.
            repositorioGravacaoBackup.Salvar(gravacao);

            try
            {
                Despejar(Path.Combine(CaminhoDiretorioBackup, gravacao.NomeArquivo));
                gravacao.Terminar("Backup gerado com sucesso.");
            }
            catch (Exception e)
            {
                logger.Error("Erro ao gerar o backup.", e);
                // On failure the exception message becomes the run's message instead of the
                // success text. This includes a nonzero mysqldump exit code and a tool that cannot
                // be started.
                gravacao.Terminar(e.Message);
            }

            repositorioGravacaoBackup.Salvar(gravacao);
            // Pruning runs after a failed dump as well.
            RemoverBackupsAntigos();
        }

        /// <summary>
        /// Runs mysqldump against the database settings stored by ArmazenadorConfiguracaoBanco.
        /// When no port is set it uses 3306. --single-transaction takes a consistent InnoDB
        /// snapshot without locking tables. The output path is quoted because the base directory
        /// may contain spaces.
        /// </summary>
        private static void Despejar(string arquivo)
        {
            var banco = ArmazenadorConfiguracaoBanco.Carregar();
            var processo = new ProcessStartInfo("mysqldump",
                // --databases writes CREATE DATABASE and USE into the dump, so the restore tool (RestauradorBases)
                // needs no database name.
                string.Format("--host={0} --port={1} --user={2} --single-transaction --result-file=\"{3}\" --databases {4}",
                    banco.Url, banco.Porta ?? 3306, banco.Usuario, arquivo, banco.NomeInstancia))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            // The password goes by environment, not on the command line.
            processo.EnvironmentVariables["MYSQL_PWD"] = banco.Senha;

            using (var mysqldump = Process.Start(processo))
            {
                // Standard error is read to the end before WaitForExit. A dump that writes a lot
                // of errors would otherwise fill the pipe and block, and both processes would wait
                // on each other.
                var erro = mysqldump.StandardError.ReadToEnd();
                mysqldump.WaitForExit();
                // A nonzero exit throws with the captured error text, which the caller stores as
                // the run's message.
                if (mysqldump.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("mysqldump terminou com o código {0}: {1}", mysqldump.ExitCode, erro));
            }
        }

        private void RemoverBackupsAntigos()
        {
            // With no configuration or no day count, nothing is pruned and every backup is kept.
            var dias = repositorioConfiguracao.ObterConfiguracao()?.QuantidadeDiasHistoricoBackup;
            if (!dias.HasValue)
                return;

            foreach (var antigo in repositorioGravacaoBackup.ObterBackupsAntigos(dias.Value))
            {
                var arquivo = Path.Combine(CaminhoDiretorioBackup, antigo.NomeArquivo);
                // A file that is already gone does not stop the cleanup; its history row is still
                // removed.
                if (File.Exists(arquivo))
                    File.Delete(arquivo);
                repositorioGravacaoBackup.Excluir(antigo.IdBackup);
            }
        }
    }
}
