/*
 * Describes the mapping assemblies: one representative type per assembly, their file locations and
 * names, and the locations for given types.
 */
using System;
using System.Collections.Generic;

namespace Varejo.BancoDados.Setup.Mapeamentos
{
    public interface IAssembliesMapeamento
    {
        Type[] UmTipoPorAssemblyMapeamento { get; }

        string[] LocalizacaoDosArquivos();

        string[] NomesDosArquivos();

        List<string> Localizacao(IEnumerable<Type> tipos);
    }
}
