/*
 * Derives mapping assembly file paths, or bare file names, from one representative type per
 * assembly that a subclass declares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Varejo.BancoDados.Setup.Mapeamentos
{
    public abstract class AssembliesMapeamentoBase : IAssembliesMapeamento
    {
        /// <summary>
        /// Subclasses list one type from each assembly that holds mappings; two types from the same
        /// assembly yield its path twice.
        /// </summary>
        public abstract Type[] UmTipoPorAssemblyMapeamento { get; }

        public string[] LocalizacaoDosArquivos()
        {
            return Localizacao(UmTipoPorAssemblyMapeamento).ToArray();
        }

        public string[] NomesDosArquivos()
        {
            // Only the file name is kept; for example, a path ending in Mapas.dll gives Mapas.dll.
            return Localizacao(UmTipoPorAssemblyMapeamento).Select(localArquivo => new FileInfo(localArquivo).Name)
                .ToArray();
        }

        public List<string> Localizacao(IEnumerable<Type> tipos)
        {
            return tipos.Select(t => t.Assembly.Location).ToList();
        }
    }
}
