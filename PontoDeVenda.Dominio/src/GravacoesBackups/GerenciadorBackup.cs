/*
 * Thin facade for the backup screens: generating delegates to the backup generator, and the
 * history is every stored run sorted in memory, newest first.
 */
using System.Collections.Generic;
using System.Linq;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    /// <summary>
    /// Generates backups on request and lists them, newest first.
    /// </summary>
    internal class GerenciadorBackup : IGerenciadorBackup
    {
        private readonly IGeradorBackup geradorBackup;
        private readonly IRepositorioGravacaoBackup repositorioGravacaoBackup;

        public GerenciadorBackup(IGeradorBackup geradorBackup, IRepositorioGravacaoBackup repositorioGravacaoBackup)
        {
            this.geradorBackup = geradorBackup;
            this.repositorioGravacaoBackup = repositorioGravacaoBackup;
        }

        public void Gerar()
        {
            geradorBackup.GerarBackup();
        }

        public IList<GravacaoBackup> ObterHistorico()
        {
            // The sort key is DataInicio, which is set when a run starts, so runs still in
            // progress appear too.
            return repositorioGravacaoBackup.BuscarTodos().OrderByDescending(g => g.DataInicio).ToList();
        }
    }
}
