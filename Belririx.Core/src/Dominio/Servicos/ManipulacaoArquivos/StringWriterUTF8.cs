/*
 * Reports UTF-8 without a byte-order mark, so XML written through it declares utf-8.
 */
using System.IO;
using System.Text;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class StringWriterUTF8 : StringWriter
    {
        public override Encoding Encoding { get { return new UTF8Encoding(false); } }
    }
}
