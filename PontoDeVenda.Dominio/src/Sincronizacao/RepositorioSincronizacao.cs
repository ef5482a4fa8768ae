/*
 * Keeps a single synchronization record that holds the dates of the last statistics upload and the
 * last backup. Each update loads that record, changes one date and saves it.
 */
using System;
using System.Linq;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Sincronizacao
{
    internal class RepositorioSincronizacao : RepositorioCrud<Sincronizacao>, IRepositorioSincronizacao
    {
        public void SalvarSincronizacao(Sincronizacao sincronizacao)
        {
            SalvarOuAtualizar(sincronizacao);
        }

        /// <summary>
        /// Never null: with no saved record a new, unsaved one (Id 0) is returned.
        /// </summary>
        public Sincronizacao ObterSincronizacao()
        {
            return ObterTodos<Sincronizacao>().FirstOrDefault() ?? new Sincronizacao();
        }

        public void AtualizarDataUltimoEnvioEstatisticas(DateTime dataUltimoEnvioEstatisticas)
        {
            // With no saved row, the new object from ObterSincronizacao is saved here, so the
            // first update creates the row; the other date keeps the value the new object was
            // built with.
            var sincronizacao = ObterSincronizacao();
            sincronizacao.DataUltimoEnvioEstatisticas = dataUltimoEnvioEstatisticas;
            SalvarOuAtualizar(sincronizacao);
        }

        public void AtualizarDataUltimaGeracaoBackup(DateTime dataUltimaGeracaoBackup)
        {
            var sincronizacao = ObterSincronizacao();
            sincronizacao.DataUltimaGeracaoBackup = dataUltimaGeracaoBackup;
            SalvarOuAtualizar(sincronizacao);
        }
    }
}
