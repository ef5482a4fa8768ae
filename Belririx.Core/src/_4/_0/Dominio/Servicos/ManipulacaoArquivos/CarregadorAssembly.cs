/*
 * Thin pass-through to the Assembly static loaders: by display name, by AssemblyName, by exact
 * path with LoadFile, or by path with LoadFrom.
 */
using System.Reflection;

namespace Belririx.Core._4._0.Dominio.Servicos.ManipulacaoArquivos
{
    public class CarregadorAssembly : ICarregadorAssembly
    {
        public Assembly Carregar(string nomeAssembly)
        {
            return Assembly.Load(nomeAssembly);
        }

        public Assembly Carregar(AssemblyName assemblyName)
        {
            return Assembly.Load(assemblyName);
        }

        public Assembly CarregarDeArquivo(string caminhoArquivo)
        {
            return Assembly.LoadFile(caminhoArquivo);
        }

        /// <summary>
        /// LoadFrom uses the load-from context, which can resolve dependencies from the file's
        /// folder.
        /// </summary>
        public Assembly CarregarDe(string caminhoArquivo)
        {
            return Assembly.LoadFrom(caminhoArquivo);
        }
    }
}
