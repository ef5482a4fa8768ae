/*
 * Backup record repository over the generic CRUD base, adding a lookup by id and a query for old
 * backups by a day count.
 */
using System.Collections.Generic;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    public interface IRepositorioGravacaoBackup : IRepositorioCrud<GravacaoBackup>
    {
        IList<GravacaoBackupArquivos> ObterBackupsAntigos(int quantidadeDiasHistoricoBackup);
        GravacaoBackup ObterBackup(long idBackup);
    }

}
