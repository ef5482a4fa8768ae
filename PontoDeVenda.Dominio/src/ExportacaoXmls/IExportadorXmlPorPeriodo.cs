/*
 * Exports XML for notes within a start and end date as bytes.
 */
using System;

namespace PontoDeVenda.Dominio.ExportacaoXmls
{
    public interface IExportadorXmlPorPeriodo
    {
        byte[] Exportar(DateTime dataInicio, DateTime dataFim);
    }
}
