/*
 * Declares a single parameterless export that returns an ArquivoExportacao.
 */
using PontoDeVenda.Dominio.ExportacaoArquivos;
namespace PontoDeVenda.Executor.Servicos.Exportacoes
{
    public interface IServicoExportacao
    {
        ArquivoExportacao Exportar();
    }
}
