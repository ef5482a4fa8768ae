/*
 * Contract for reading the IBPT tax table for a CNPJ and state.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal interface ITabelaIBPTDao
    {
        TabelaIBPT ObterTabelaIBPT(long cnpj, string uf);
    }
}
