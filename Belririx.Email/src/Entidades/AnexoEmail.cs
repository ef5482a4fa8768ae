/*
 * Holds one attachment's name, content stream and media type choice, built from a file path or
 * from a byte array.
 */
namespace Belririx.Email.Entidades
{
    using System.IO;
    using Belririx.Email.Enum;

    public class AnexoEmail : IAnexoEmail
    {
        public AnexoEmail(string caminhoArquivo)
        {
            Nome = Path.GetFileName(caminhoArquivo);
            // The file is read whole at construction, so a missing file throws here and later
            // changes to the file are not sent.
            Arquivo = new MemoryStream(File.ReadAllBytes(caminhoArquivo));
            TipoArquivo = TipoArquivo.NaoDefinido;
        }

        public AnexoEmail(string nome, byte[] conteudoArquivo)
            : this(nome, conteudoArquivo, TipoArquivo.NaoDefinido)
        {
        }

        public AnexoEmail(string nome, byte[] conteudoArquivo, TipoArquivo tipoArquivo)
        {
            Nome = nome;
            Arquivo = new MemoryStream(conteudoArquivo);
            TipoArquivo = tipoArquivo;
        }

        public string Nome { get; private set; }
        public Stream Arquivo { get; private set; }
        public TipoArquivo TipoArquivo { get; private set; }
    }
}
