/*
 * Turns sales or number invalidations into export files. The overload is picked by element type,
 * so callers must pass a typed sequence of Venda or Inutilizacao.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    public interface ICriadorArquivosExportacao
    {
        IEnumerable<ArquivoExportacao> Criar(IEnumerable<Venda> vendas);
        IEnumerable<ArquivoExportacao> Criar(IEnumerable<Inutilizacao> inutilizacoes);
    }
}
