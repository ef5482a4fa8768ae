/*
 * Disposable CSV reader contract with write-only culture, escape and delimiter settings, a
 * bool-returning LerLinha and a typed ObterValor per column.
 */
using System;
using System.Globalization;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos.Csv
{
    public interface ILeitorCsv : IDisposable
    {
        CultureInfo CultureInfo { set; }
        char CaracterEscape { set; }
        char CaracterDelimitador { set; }
        bool LerLinha();
        T ObterValor<T>(string coluna);
    }
}
