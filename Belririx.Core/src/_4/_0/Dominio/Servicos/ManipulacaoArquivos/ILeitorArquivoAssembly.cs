/*
 * Declares reading an Arquivo out of an Assembly given a resource path string.
 */
using System.Reflection;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

namespace Belririx.Core._4._0.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ILeitorArquivoAssembly
    {
        Arquivo ObterArquivo(Assembly assembly, string caminhoAssembly);
    }
}
