/*
 * Talks to the FTP server holding the print files through FtpWebRequest, and can list, download
 * and delete remote paths. Each public method first calls AbrirComunicacao, which builds a new
 * request for the path and stores it in the request field. The method then sends that request and
 * reads the response at once. Because the field is shared, one instance must not run two
 * operations at the same time. Responses and data streams are closed in finally blocks whether
 * reading succeeds or throws.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using log4net;

namespace PrintService.Dominio.Servico
{
    /// <summary>
    /// Comunicação com o servidor FTP onde ficam os artefatos de impressão do Galnovan.
    /// </summary>
    internal sealed class FTPGalnovan
    {
        /// <summary>
        /// Each Read asks for at most 2048 bytes, while the buffer holds 8192.
        /// </summary>
        private const int TAMANHO_BLOCO_BYTES = 2048;
        private const int TAMANHO_INICIAL_BUFFER = 8192;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returned when the server sends no response stream, so callers get an empty array instead
        /// of null.
        /// </summary>
        private readonly string[] SEM_ARQUIVOS = new string[0];
        /// <summary>
        /// Set by AbrirComunicacao and read by the method that called it. Every operation replaces
        /// it.
        /// </summary>
        private FtpWebRequest request;

        /// <summary>
        /// Lista os arquivos de uma pasta do servidor, ignorando as entradas "." e "..".
        /// </summary>
        /// <param name="pasta">Pasta no servidor.</param>
        /// <returns>Nomes dos arquivos encontrados.</returns>
        public string[] ListarArquivos(string pasta)
        {
            // ListDirectory asks only for names, one per line, without sizes or dates.
            AbrirComunicacao(pasta, WebRequestMethods.Ftp.ListDirectory);
            logger.Debug("OBTENDO RESPOSTAS DO SERVIDOR");
            // GetResponse sends the command. FTP errors, such as a missing folder, surface here as
            // a WebException before the try block, so there is no response to close.
            var resposta = (FtpWebResponse) request.GetResponse();
            logger.Debug("OBTIDAS RESPOSTAS DO SERVIDOR");
            try
            {
                logger.Debug("ABRINDO FLUXO DE RESPOSTA DO SERVIDOR");
                var fluxo = resposta.GetResponseStream();
                if (fluxo != null)
                {
                    try
                    {
                        logger.Debug("LENDO FLUXO DE DADOS DO SERVIDOR");
                        var conteudo = new StreamReader(fluxo).ReadToEnd();
                        // Lines are split on CRLF and empty entries dropped, and the "." and ".."
                        // entries some servers send are removed. For the reply
                        // "a.pdf\r\nb.pdf\r\n" the result is a.pdf and b.pdf.
                        var arquivos = Array.FindAll(conteudo.Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries), nome => nome != "." && nome != "..");
                        logger.DebugFormat("FLUXO DE DADOS LIDO. ARQUIVOS ENCONTRADOS {0}", string.Join(";", arquivos));
                        return arquivos;
                    }
                    finally
                    {
                        logger.Debug("FECHANDO FLUXO DE DADOS DO SERVIDOR");
                        fluxo.Close();
                        logger.Debug("FLUXO DE DADOS DO SERVIDOR FECHADO");
                    }
                }
            }
            finally
            {
                logger.Debug("FECHANDO FLUXO DE RESPOSTA DO SERVIDOR");
                resposta.Close();
                logger.Debug("FLUXO DE RESPOSTA DO SERVIDOR FECHADA");
            }
            return SEM_ARQUIVOS;
        }

        private void AbrirComunicacao(string item, string operacaoFtp)
        {
            try
            {
                // The item is appended to a fixed server address, so every path given here is
                // taken from that server's root.
                var uri = string.Format("ftp://files.example/{0}", item);
                logger.DebugFormat("CONECTANDO AO SERVIDOR DE ARTEFATOS DO GALNOVAN. Operação {0}. URI:{1}", operacaoFtp, uri);
                request = (FtpWebRequest) WebRequest.Create(uri);
                request.Method = operacaoFtp;
                // A null Proxy sends the request straight to the server instead of through any
                // system proxy.
                request.Proxy = null;
                request.Credentials = new NetworkCredential("FTP_USUARIO", "FTP_SENHA");
                logger.DebugFormat("CONECTADO AO SERVIDOR DE ARTEFATOS DO GALNOVAN.");
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("HOUVE UM ERRO AO CONECTAR AO SERVIDOR DE ARTEFATOS DO GALNOVAN {0}", ex);
                // Errors while building the request are logged, then rethrown unchanged, so
                // callers still see the original exception.
                throw;
            }
        }

        /// <summary>
        /// Faz o download de um arquivo do servidor.
        /// </summary>
        /// <param name="nomeArquivo">Caminho do arquivo no servidor.</param>
        /// <returns>Conteúdo do arquivo em bytes.</returns>
        public byte[] DownloadArquivo(string nomeArquivo)
        {
            var buffer = new byte[TAMANHO_INICIAL_BUFFER];
            var totalLido = 0;
            AbrirComunicacao(nomeArquivo, WebRequestMethods.Ftp.DownloadFile);
            logger.Debug("OBTENDO RESPOSTAS DO SERVIDOR");
            var resposta = (FtpWebResponse) request.GetResponse();
            var memoria = new MemoryStream();
            try
            {
                logger.Debug("OBTIDAS RESPOSTAS DO SERVIDOR");
                try
                {
                    logger.Debug("ABRINDO FLUXO DE RESPOSTA DO SERVIDOR");
                    var fluxo = resposta.GetResponseStream();
                    if (fluxo != null)
                    {
                        try
                        {
                            logger.Debug("LENDO FLUXO DE DADOS DO SERVIDOR");
                            int lidos;
                            // The loop ends when Read returns 0, which means the stream is
                            // finished.
                            do
                            {
                                logger.DebugFormat("\tSOLICITANDO LEITURA EM BLOCO DE: {0}", TAMANHO_BLOCO_BYTES);
                                lidos = fluxo.Read(buffer, 0, TAMANHO_BLOCO_BYTES);
                                totalLido += lidos;
                                logger.DebugFormat("\tLIDOS {0} BYTES! StatusCode: {1} - StatusDescription: {2}", lidos, resposta.StatusCode, resposta.StatusDescription);
                                // Only the bytes actually read are written, because Read may
                                // return fewer than requested.
                                memoria.Write(buffer, 0, lidos);
                            } while (lidos != 0);
                            logger.DebugFormat("FLUXO DE DADOS LIDO. TAMANHO DO ARQUIVO EM BYTES {0}", totalLido);
                        }
                        finally
                        {
                            logger.Debug("FECHANDO FLUXO DE DADOS DO SERVIDOR");
                            fluxo.Close();
                            logger.Debug("FLUXO DE DADOS DO SERVIDOR FECHADO");
                        }
                    }
                    memoria.Position = 0;
                    // When the server sends no response stream, this returns an empty array.
                    return memoria.ToArray();
                }
                finally
                {
                    logger.Debug("FECHANDO FLUXO DE RESPOSTA DO SERVIDOR");
                    resposta.Close();
                    logger.Debug("FLUXO DE RESPOSTA DO SERVIDOR FECHADA");
                }
            }
            catch (Exception ex)
            {
                // resposta is always set here, because GetResponse ran before the try block. The
                // exception is only logged, then rethrown.
                logger.DebugFormat("Erro {0}! StatusCode: {1} - StatusDescription: {2}", ex.Message, resposta.StatusCode, resposta.StatusDescription);
                throw;
            }
        }

        /// <summary>
        /// Exclui um arquivo do servidor.
        /// </summary>
        /// <param name="nomeArquivo">Caminho do arquivo no servidor.</param>
        public void DeleteArquivo(string nomeArquivo)
        {
            // Deleting reads nothing back. GetResponse alone sends the delete command, and throws
            // WebException if the server refuses it.
            AbrirComunicacao(nomeArquivo, WebRequestMethods.Ftp.DeleteFile);
            FtpWebResponse resposta = null;
            try
            {
                logger.Debug("OBTENDO RESPOSTAS DO SERVIDOR");
                resposta = (FtpWebResponse) request.GetResponse();
                logger.Debug("OBTIDAS RESPOSTAS DO SERVIDOR");
            }
            finally
            {
                logger.Debug("FECHANDO FLUXO DE RESPOSTA DO SERVIDOR");
                // resposta stays null if GetResponse threw, so it is checked before closing.
                if (resposta != null)
                {
                    resposta.Close();
                }
                logger.Debug("OBTIDAS RESPOSTAS DO SERVIDOR");
            }
        }
    }
}
