/*
 * Maps backup runs to GRAVACAO_BACKUP. DataTermino may be null, and it stays null between the two
 * saves of a run.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    public class GravacaoBackupMap : MapeamentoBase<GravacaoBackup>
    {
        public GravacaoBackupMap()
            : base("GRAVACAO_BACKUP")
        {
            Map(g => g.DataInicio, "DATA_INICIO").Not.Nullable();
            Map(g => g.DataTermino, "DATA_TERMINO");
            Map(g => g.Mensagem, "MENSAGEM").Length(1000);
            Map(g => g.NomeArquivo, "NOME_ARQUIVO").Not.Nullable().Length(255);
        }
    }
}
