/*
 * Downloads and deletes single print files in one remote folder through FTPGalnovan. The folder is
 * "/impressos/" plus the address given to the constructor, and both methods append the file name
 * to it. For address "loja1" and file "a.pdf", the server path is "/impressos/loja1/a.pdf". This
 * is the same folder ArtefatosImpressaoGalnovan lists, so names from that listing can be passed
 * here.
 */
using System.Reflection;
using log4net;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.Servico;

namespace PrintService.Dominio
{
    /// <summary>
    /// Representa um serviço capaz de transferir um artefato ou arquivo que se localiza em uma determinada pasta de um repositório remoto da Galnovan.
    /// </summary>
    public class TransferidorArquivoImpressaoGalnovan : ITransferidorArquivo
    {
        /// <summary>
        /// This must stay equal to the root used by ArtefatosImpressaoGalnovan, or listed names
        /// would point at a different folder.
        /// </summary>
        private const string CAMINHO_PADRAO_IMPRESSOS = "/impressos";

        private readonly string endereco;
        private readonly FTPGalnovan ftpGalnovan;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Para instanciar um Transferidor de um arquivo é necessário saber o endereço que se encontra remoto da GALNOVAN.
        /// </summary>
        /// <param name="endereco">Endereço repositório da Galnovan.</param>
        public TransferidorArquivoImpressaoGalnovan(string endereco)
        {
            this.endereco = endereco;
            ftpGalnovan = new FTPGalnovan();
        }

        /// <summary>
        /// Esse método transfere o conteúdo, em bytes, solicitando através do nome do arquivo.
        /// </summary>
        /// <param name="nomeArquivo"></param>
        /// <returns></returns>
        public byte[] Transferir(string nomeArquivo)
        {
            logger.DebugFormat("TRANSFERINDO ARQUIVO PARA IMPRESSÃO: {0}", nomeArquivo);
            // The whole file is returned in memory. FTP errors from FTPGalnovan reach the caller
            // unchanged.
            return ftpGalnovan.DownloadArquivo(string.Format("{0}/{1}/{2}", CAMINHO_PADRAO_IMPRESSOS, endereco, nomeArquivo));
        }

        /// <summary>
        /// Esse método exclui o artefato que está em um repositório remoto da GALNOVAN.
        /// </summary>
        /// <param name="nomeArquivo"></param>
        public void Excluir(string nomeArquivo)
        {
            logger.DebugFormat("EXCLUIND ARQUIVO DE IMPRESSÃO: {0}", nomeArquivo);
            // Nothing is returned, so success is known only because no exception was thrown.
            ftpGalnovan.DeleteArquivo(string.Format("{0}/{1}/{2}", CAMINHO_PADRAO_IMPRESSOS, endereco, nomeArquivo));
        }
    }
}
