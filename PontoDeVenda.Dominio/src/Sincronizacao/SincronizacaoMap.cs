/*
 * Maps the synchronization record. Both dates are required, so any row written must already carry
 * both values.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Sincronizacao
{
    public class SincronizacaoMap : MapeamentoBase<Sincronizacao>
    {
        public SincronizacaoMap()
            : base("SINCRONIZACAO")
        {
            Map(s => s.DataUltimoEnvioEstatisticas, "DATA_ULTIMO_ENVIO_ESTATISTICAS").Not.Nullable();
            Map(s => s.DataUltimaGeracaoBackup, "DATA_ULTIMA_GERACAO_BACKUP").Not.Nullable();
        }
    }
}
