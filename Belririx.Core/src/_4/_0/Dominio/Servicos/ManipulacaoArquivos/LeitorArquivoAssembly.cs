/*
 * Reads an embedded manifest resource by name from the given assembly and wraps its bytes in an
 * Arquivo. When the assembly has no resource with that name, GetManifestResourceStream yields null
 * and so does the method.
 */
using System.IO;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core._4._0.Extensions;

namespace Belririx.Core._4._0.Dominio.Servicos.ManipulacaoArquivos
{
    public class LeitorArquivoAssembly : ILeitorArquivoAssembly
    {
        public Arquivo ObterArquivo(Assembly assembly, string caminhoAssembly)
        {
            Stream resourceStream = assembly.GetManifestResourceStream(caminhoAssembly);
            return resourceStream != null ? new Arquivo(resourceStream.ToByteArray()) : null;
        }
    }
}
