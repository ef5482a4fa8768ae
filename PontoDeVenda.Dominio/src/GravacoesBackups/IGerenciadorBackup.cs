/*
 * Contract that creates a backup and returns the history of backup records.
 */
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    public interface IGerenciadorBackup
    {
        void Gerar();
        IList<GravacaoBackup> ObterHistorico();
    }

}
