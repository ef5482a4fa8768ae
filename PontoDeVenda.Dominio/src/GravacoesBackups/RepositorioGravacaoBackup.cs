/*
 * Queries over backup runs. Old runs are returned as id and file name only, which is all the
 * pruning needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    internal class RepositorioGravacaoBackup : RepositorioCrud<GravacaoBackup>, IRepositorioGravacaoBackup
    {
        public IList<GravacaoBackupArquivos> ObterBackupsAntigos(int quantidadeDiasHistoricoBackup)
        {
            // The limit is the current time minus the given days. With 7, only runs started more
            // than 7 days before now are returned, so a run exactly 7 days old is kept.
            var limite = DateTime.Now.AddDays(-quantidadeDiasHistoricoBackup);
            return BuscarTodos<GravacaoBackup>(g => g.DataInicio < limite)
                .Select(g => new GravacaoBackupArquivos { IdBackup = g.Id, NomeArquivo = g.NomeArquivo })
                .ToList();
        }

        public GravacaoBackup ObterBackup(long idBackup)
        {
            return BuscarPorId(idBackup);
        }
    }
}
