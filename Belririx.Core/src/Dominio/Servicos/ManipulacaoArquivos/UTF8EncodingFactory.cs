/*
 * Creates a new UTF-8 encoding that writes no byte-order mark on each call.
 */
using System.Text;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class UTF8EncodingFactory
    {
        public static UTF8Encoding Criar()
        {
            return new UTF8Encoding(false);
        }
    }
}
