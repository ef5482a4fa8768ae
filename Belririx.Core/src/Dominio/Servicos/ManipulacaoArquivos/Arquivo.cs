/*
 * Wraps a named content stream, exposing its length and its UTF-8 text, and disposes that stream
 * when Dispose is called. The byte-array constructors wrap the bytes in a MemoryStream. The Stream
 * constructors keep the caller's stream, which this object then disposes.
 */
using System;
using System.IO;
using System.Text;
using Belririx.Core._4._0.Extensions;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class Arquivo : IArquivo, IDisposable
    {
        public string Nome { get; private set; }

        public Stream Conteudo { get; private set; }

        [Obsolete("Utilizar o construtor que recebe uma Stream")]
        public Arquivo(string nome, byte[] conteudo)
        {
            Nome = nome;
            // A null array becomes an empty stream, so Conteudo is never null after this
            // constructor.
            Conteudo = new MemoryStream(conteudo ?? new byte[0]);
        }

        [Obsolete("Utilizar o construtor que recebe uma Stream")]
        public Arquivo(byte[] conteudo) : this((string)null, conteudo) { }

        public Arquivo(string nome, Stream conteudo)
        {
            Nome = nome;
            Conteudo = conteudo;
        }

        public Arquivo(Stream conteudo)
        {
            Conteudo = conteudo;
        }

        public int Tamanho
        {
            // Dereferences Conteudo, so this fails once Dispose has set it to null.
            get { return (int)Conteudo.Length; }
        }

        public string ConteudoString
        {
            get { return Conteudo != null ? Encoding.UTF8.GetString(Conteudo.ToByteArray()) : null; }
        }

        ~Arquivo()
        {  // Finalizador
            Dispose(false);
        }

        public void Dispose()
        {  // Implementação da IDisposable
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // The finalizer passes false, so the stream is released only through Dispose() and
            // never during finalization.
            if (!disposing)
                return;

            Conteudo?.Dispose();
            // Clearing the reference makes ConteudoString return null afterwards and lets a
            // repeated Dispose do nothing.
            Conteudo = null;
        }

    }

}
