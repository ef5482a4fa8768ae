/*
 * Declares four assembly loaders: by name string, by AssemblyName, or by file path in two forms.
 */
using System.Reflection;

namespace Belririx.Core._4._0.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ICarregadorAssembly
    {
        Assembly Carregar(string nomeAssembly);
        Assembly Carregar(AssemblyName assemblyName);
        Assembly CarregarDeArquivo(string caminhoArquivo);
        Assembly CarregarDe(string caminhoArquivo);
    }
}
