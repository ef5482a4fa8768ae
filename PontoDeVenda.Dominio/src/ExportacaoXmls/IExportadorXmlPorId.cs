/*
 * Exports XML for the given ids as bytes; params lets callers pass ids inline.
 */
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    public interface IExportadorXmlPorId
    {
        byte[] Exportar(params long[] ids);
    }
}
