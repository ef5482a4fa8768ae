using System;
using System.IO;
using System.Text;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class LeitorArquivoTexto : IDisposable, ILeitorArquivoTexto
    {
        #region Campos

        private StreamReader streamReader;

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Abre o arquivo e faz a leitura do mesmo
        /// </summary>
        /// <param name="arquivoTxt">String de texto com o nome do arquivo</param>
        /// <param name="encoding">Encoding de todo o arquivo</param>        
        public void AbrirArquivo(string arquivoTxt, string encoding = null)
        {
            // A call while a file is already open is ignored, including its encoding. Call
            // FecharArquivo first to open another file.
            if (streamReader == null)
            {
                // The encoding name goes to Encoding.GetEncoding, which throws for a name it does
                // not know.
                streamReader = encoding != null ? new StreamReader(arquivoTxt, Encoding.GetEncoding(encoding)) :
                    DetectorEncodingHelper.ObterStreamCorreto(arquivoTxt);
            }
        }

        /// <summary>
        /// Abre o arquivo e faz a leitura do mesmo
        /// </summary>
        /// <param name="arquivo">IArquivo</param>
        /// <param name="encoding">Encoding de todo o arquivo</param>        
        public void AbrirArquivo(IArquivo arquivo, string encoding = null)
        {
            if (streamReader == null)
            {
                if (encoding != null)
                {
                    streamReader = new StreamReader(arquivo.Conteudo, Encoding.GetEncoding(encoding));
                }
                else
                {
                    streamReader = DetectorEncodingHelper.ObterStreamCorreto(arquivo);
                }
            }
        }

        /// <summary>
        /// Fecha o arquivo aberto na memoria
        /// </summary>
        public void FecharArquivo()
        {
            if (streamReader != null)
            {
                streamReader.Dispose();
                streamReader.Close();
                // Clearing the field lets AbrirArquivo open a new file and makes repeated closes
                // do nothing.
                streamReader = null;
            }
        }

        /// <summary>
        /// Realiza a leirura de uma única linha          
        /// </summary>
        /// <returns>String da linha lida</returns>
        public string LerLinha()
        {
            return ExecutarLeitura();
        }

        /// <summary>
        /// Realiza a leirura de todas as linhas
        /// </summary>
        /// <returns>String com todo o conteudo do arquivo</returns> 
        public string LerTodoTexto()
        {
            // An empty file returns null rather than an empty string. Line breaks are rejoined
            // with Environment.NewLine and any trailing break is dropped, so "a\r\nb\r\n" comes
            // back as "a" + NewLine + "b".
            string strLeitura = LerLinha();
            string strRetorno = strLeitura;
            while ((strLeitura = LerLinha()) != null)
            {
                strRetorno += Environment.NewLine + strLeitura;
            }

            return strRetorno;
        }

        private string ExecutarLeitura()
        {
            // AbrirArquivo must have been called first. Returns null at end of file.
            return streamReader.ReadLine();
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~LeitorArquivoTexto()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path skips the reader, since during finalization it may already have
            // been collected.
            if (disposing) FecharArquivo();
        }

        #endregion

        #endregion
    }
}
