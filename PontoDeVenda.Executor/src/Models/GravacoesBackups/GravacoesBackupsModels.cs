/*
 * Response shapes for backup history: each run has an id, a start time, a nullable end time, a
 * message and a file name, and the runs are gathered into one list.
 */
using System;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.GravacoesBackups
{
    public class GravacaoBackupResponseModel
    {
        public long Id { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime? DataTermino { get; set; }
        public string Mensagem { get; set; }
        public string NomeArquivo { get; set; }
    }

    public class HistoricoBackupsResponseModel
    {
        public IList<GravacaoBackupResponseModel> Backups { get; set; }
    }
}
