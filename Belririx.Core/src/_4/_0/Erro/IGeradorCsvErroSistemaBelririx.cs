/*
 * Declares feeding Type values through params and lists of error objects, then reading the CSV
 * content as a string through ObterConteudoCsv.
 */
using System;
using System.Collections.Generic;

namespace Belririx.Core._4._0.Erro
{
    public interface IGeradorCsvErroSistemaBelririx
    {
        void EntradaClassesComMetodosStaticos(params Type[] tipos);

        void AdicionarErroSistemaBelririx(List<Belririx.Core.Erro.IErroSistemaBelririx> listaErroSistemaBelririx);

        string ObterConteudoCsv();
    }
}
