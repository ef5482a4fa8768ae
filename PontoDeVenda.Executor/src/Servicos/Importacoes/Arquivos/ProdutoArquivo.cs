using CsvHelper.Configuration.Attributes;

namespace PontoDeVenda.Executor.Servicos.Importacoes.Arquivos
{
    /// <summary>
    /// One line of the product import file, read by position as text (the header line is skipped).
    /// UnidadeMedida is the unit's description, TransacaoVarejo the transaction's abbreviation and
    /// Origem the goods' origin by number (0 to 8) or name. The product export writes the same columns.
    /// </summary>
    public class ProdutoArquivo
    {
        [Index(0)] public string Codigo { get; set; }
        [Index(1)] public string Descricao { get; set; }
        [Index(2)] public string EAN { get; set; }
        [Index(3)] public string Referencia { get; set; }
        [Index(4)] public string NCM { get; set; }
        [Index(5)] public string CEST { get; set; }
        [Index(6)] public string ValorUnitario { get; set; }
        [Index(7)] public string UnidadeMedida { get; set; }
        [Index(8)] public string TransacaoVarejo { get; set; }
        [Index(9)] public string Origem { get; set; }
        [Index(10)] public string PercentualAliquotaPersonalizada { get; set; }
        [Index(11)] public string PercentualReducaoBaseCalculoICMS { get; set; }
    }
}
