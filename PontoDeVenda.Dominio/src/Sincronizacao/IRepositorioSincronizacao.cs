using System;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Sincronizacao
{
    /// <summary>
    /// Holds the single synchronization record and its dates.
    /// </summary>
    public interface IRepositorioSincronizacao : IRepositorioCrud<Sincronizacao>
    {
        /// <summary>
        /// Após o primeiro login com sucesso, a aplicação deve gravar com esse método esse registro no banco
        /// </summary>
        void SalvarSincronizacao(Sincronizacao sincronizacao);

        /// <summary>
        /// Estático 1 que carrega esse registro no sistema com todas as informações necessárias para que o sistema possa utilizar estes dados
        /// </summary>
        Sincronizacao ObterSincronizacao();

        /// <summary>
        /// Records when statistics were last sent.
        /// </summary>
        void AtualizarDataUltimoEnvioEstatisticas(DateTime dataUltimoEnvioEstatisticas);

        /// <summary>
        /// Records when a backup was last generated.
        /// </summary>
        void AtualizarDataUltimaGeracaoBackup(DateTime dataUltimaGeracaoBackup);
    }
}
