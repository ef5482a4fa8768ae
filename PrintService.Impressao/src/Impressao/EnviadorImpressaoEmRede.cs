/*
 * Sends print data straight to a network printer over a raw TCP connection. Each public method
 * prepares its bytes, which are a whole file, caller-supplied segments, or a file wrapped in PJL
 * commands that select a tray. It then passes a writer lambda to EnviarImpressaoViaSocket, which
 * parses the address, connects, runs the lambda and then shuts down and closes the socket.
 * EscreverNoSocket repeats partial sends until a buffer is fully written. The segmented paths pass
 * each segment through QosImpressora with the configured delay. Socket and other errors inside the
 * try blocks are logged and not rethrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using log4net;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Servico;

namespace PrintService.Impressao.Impressao
{
    public class EnviadorImpressaoEmRede : IEnviadorImpressao
    {
        /// <summary>
        /// Only its Delay is read, to pace segmented sends through QosImpressora.
        /// </summary>
        private readonly ConfiguracaoIntegracao configuracaoIntegracao;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EnviadorImpressaoEmRede(ConfiguracaoIntegracao configuracaoIntegracao)
        {
            this.configuracaoIntegracao = configuracaoIntegracao;
        }

        /// <summary>
        /// The second parameter is parsed by IPEndPointParser, so it must hold an endpoint address
        /// rather than an installed printer name.
        /// </summary>
        public void EnviarImpressao(string caminhoDocumento, string enderecoDispositivoImpressao)
        {
            try
            {
                // The whole file is read into memory and written in one EscreverNoSocket call
                // without QosImpressora pacing, unlike the other two send paths.
                var conteudoBytes = System.IO.File.ReadAllBytes(caminhoDocumento);
                EnviarImpressaoViaSocket(enderecoDispositivoImpressao, (ipEndPoint, socket) =>
                {
                    EscreverNoSocket(ipEndPoint, socket, conteudoBytes);
                });
            }
            catch (SocketException se)
            {
                // SocketException is caught first so that its error codes are logged; as a
                // subclass of Exception it would otherwise fall into the general handler.
                logger.ErrorFormat("Houve um erro referente a comunicação com a impressora: SocketError: {0}, NativeErrorCode: {1}, Mensagem: {2}", se.SocketErrorCode, se.NativeErrorCode, se.Message);
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Houve erro ao imprimir o documento {0} na impressora de rede identificada por {1}. Erro: {2}", caminhoDocumento, enderecoDispositivoImpressao, e);
            }
        }

        /// <summary>
        /// Each byte array is written in list order over a single connection; an empty list opens
        /// and closes the connection without sending any data.
        /// </summary>
        public void EnviarImpressao(System.Collections.Generic.IList<byte[]> linhas, string nomeImpressora)
        {
            try
            {
                EnviarImpressaoViaSocket(nomeImpressora, (endpoint, socket) =>
                {
                    // A new QosImpressora is created per connection, and its callback writes to
                    // the socket captured by this lambda.
                    var qosImpressora = new QosImpressora(configuracaoIntegracao.Delay, bytes => EscreverNoSocket(endpoint, socket, bytes));
                    foreach (var seg in linhas)
                    {
                        qosImpressora.EnviarBytes(seg);
                    }
                });

            }
            catch (SocketException se)
            {
                logger.ErrorFormat("Houve um erro referente a comunicação com a impressora: SocketError: {0}, NativeErrorCode: {1}, Mensagem: {2}", se.SocketErrorCode, se.NativeErrorCode, se.Message);
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Houve erro ao imprimir conteúdo na impressora de rede identificada por {0}. Erro: {1}", nomeImpressora, e);
            }
        }

        /// <summary>
        /// Wraps the PDF in PJL: a Universal Exit Language escape, a switch to the PDF language and
        /// the paper-source selection come first, then the file, then a closing escape.
        /// </summary>
        public void EnviarImpressaoParaBandeja(string caminhoDocumento, string nomeImpressora, string bandeja)
        {
            logger.DebugFormat("Iniciando impressão do arquivo '{0}' na impressora '{1}' e bandeja '{2}'", caminhoDocumento, nomeImpressora, bandeja);

            // ESC %-12345X is the PJL Universal Exit Language sequence, sent both before and after
            // the job.
            var inicioUniversalExitLanguage = "\x1B%-12345X";
            // The tray value is inserted as given, e.g. TRAY2 yields @PJL SET LPAPERSOURCE=TRAY2
            // followed by CR LF; the value is not validated.
            var modoPdfEbandeja = (inicioUniversalExitLanguage) + "@PJL\r\n" +
                "@PJL ENTER LANGUAGE = PDF\r\n" +
                "@PJL SET LPAPERSOURCE=" + bandeja + "\r\n";

            // Three segments go to QosImpressora separately: header, PDF body and trailer. This
            // runs before the try block, so a missing file throws to the caller instead of being
            // logged. ASCII encoding turns any non-ASCII character in the tray name into '?'.
            var listaDeBytes = new System.Collections.Generic.List<byte[]>
            {
                System.Text.Encoding.ASCII.GetBytes(modoPdfEbandeja),
                System.IO.File.ReadAllBytes(caminhoDocumento),
                System.Text.Encoding.ASCII.GetBytes(inicioUniversalExitLanguage)
            };

            try
            {
                EnviarImpressaoViaSocket(nomeImpressora, (endpoint, socket) =>
                {
                    var qosImpressora = new QosImpressora(configuracaoIntegracao.Delay, bytes => EscreverNoSocket(endpoint, socket, bytes));
                    foreach (var seg in listaDeBytes)
                    {
                        qosImpressora.EnviarBytes(seg);
                    }
                });

            }
            catch (SocketException se)
            {
                logger.ErrorFormat("Houve um erro referente a comunicação com a impressora: SocketError: {0}, NativeErrorCode: {1}, Mensagem: {2}", se.SocketErrorCode, se.NativeErrorCode, se.Message);
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Houve erro ao imprimir conteúdo na impressora de rede identificada por {0}. Erro: {1}", nomeImpressora, e);
            }
        }

        /// <summary>
        /// Only IPv4 TCP sockets are created. The using block disposes the socket even when the
        /// writer lambda throws, and the exception then reaches the public method's handlers.
        /// </summary>
        private void EnviarImpressaoViaSocket(string nomeImpressora, System.Action<IPEndPoint, Socket> actionEscreverNoSocket)
        {
            var ipEndPoint = IPEndPointParser.Parse(nomeImpressora);
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                logger.DebugFormat("Conectando na impressora {0}", ipEndPoint);
                // Connect blocks, and a refused or unreachable endpoint throws SocketException
                // here before the Connected check is reached.
                socket.Connect(ipEndPoint);

                if (!socket.Connected)
                {
                    logger.ErrorFormat("Não está sendo possível conectar a impressora {0}", ipEndPoint);
                    return;
                }

                // Poll with -1 waits without a time limit. Whatever it reports is only logged, and
                // the send goes ahead in every case.
                if (socket.Poll(-1, SelectMode.SelectWrite))
                {
                    logger.InfoFormat("A conexão com a impressora {0} permite escrita", ipEndPoint);
                }
                else if (socket.Poll(-1, SelectMode.SelectWrite))
                {
                    logger.InfoFormat("A conexão com a impressora {0} permite escrita", ipEndPoint);
                }
                else if (socket.Poll(-1, SelectMode.SelectError))
                {
                    logger.ErrorFormat("A conexão com a impressora {0} teve um erro", ipEndPoint);
                }

                // SendTimeout is in milliseconds, so this means 30 seconds per Send call.
                socket.SendTimeout = 30 * 1000;

                // The writer runs between connection setup and shutdown, so all of its segments
                // travel over this one connection.
                actionEscreverNoSocket(ipEndPoint, socket);

                logger.InfoFormat("Fazendo shutdown da conexão com a impressora: {0}", ipEndPoint);
                // Shutting down the send side tells the printer that no more data follows, before
                // the socket is disconnected and closed.
                socket.Shutdown(SocketShutdown.Send);

                logger.InfoFormat("Realizando a desconexão com a impressora: {0}", ipEndPoint);
                // Passing false to Disconnect means the socket is not reused; Close then releases
                // it.
                socket.Disconnect(false);

                logger.InfoFormat("Fechando todas as comunicações com a impressora: {0}", ipEndPoint);
                socket.Close();
            }
        }

        /// <summary>
        /// Send may write fewer bytes than requested, so the loop moves offset forward and reduces
        /// the remaining count until everything is written. Example: with 10000 bytes, a first Send
        /// returning 6000 leaves offset 6000 and 4000 remaining, and the next Send starts there. An
        /// empty array sends 0 of 0 and skips the loop.
        /// </summary>
        private void EscreverNoSocket(IPEndPoint ipep, Socket socket, byte[] conteudoBytes)
        {
            SocketError err;
            var maxBufferSize = conteudoBytes.Length;
            int offset = 0;
            logger.InfoFormat("Enviando para impressora {2} buffer a partir de {0} um total de {1}", offset, maxBufferSize, ipep);

            int enviados = socket.Send(conteudoBytes, offset, maxBufferSize, SocketFlags.None, out err);
            logger.InfoFormat("Resultado do envio para a impressora: {0} : {1}", ipep, err);

            while (enviados != maxBufferSize)
            {
                // A failed send, or one that writes zero bytes, throws SocketException built from
                // the reported error, which the public caller then logs; a zero-byte send
                // reporting Success yields error code 0.
                if (err != SocketError.Success || enviados <= 0)
                {
                    throw new SocketException((int)err);
                }
                offset += enviados;
                maxBufferSize -= enviados;
                logger.InfoFormat("Enviando para impressora {2} buffer a partir de {0} um total de {1}", offset, maxBufferSize, ipep);
                enviados = socket.Send(conteudoBytes, offset, maxBufferSize, SocketFlags.None, out err);
                logger.InfoFormat("Resultado do envio para a impressora: {0} : {1}", ipep, err);
            }
        }
    }
}
