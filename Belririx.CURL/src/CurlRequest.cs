/*
 * Sends one HTTP request through libcurl, built from a buffered CurlWebRequest, and returns a
 * Resposta holding the status, body and headers. When a client certificate is given,
 * FazerRequisicao first exports the certificate and its private key as PEM files named by
 * thumbprint in a Cert folder beside the application, and reuses files already there. The static
 * constructor initialises libcurl once and empties that folder. The transfer runs on an Easy
 * handle whose callbacks feed CurlDataReader, CurlDataWriter and CurlDebugLogger, and the debug
 * transcript is logged when the call fails or the status is not 200.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using log4net;
using SeasideResearch.LibCurlNet;

namespace Belririx.CURL
{
    public class CurlRequest : ICurlRequest
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The lock is static, so it is shared by every CurlRequest and serialises certificate
        /// exports across instances and threads.
        /// </summary>
        private static readonly object lockOn;

        static CurlRequest()
        {
            lockOn = new object();
            // Global libcurl setup with the SSL and Win32 flags, done once before this class
            // creates any Easy handle.
            Curl.GlobalInit((int)CURLinitFlag.CURL_GLOBAL_SSL | (int)CURLinitFlag.CURL_GLOBAL_WIN32);
            LimparCacheCertificados();
        }

        private static void LimparCacheCertificados()
        {
            try
            {
                logger.Debug("Executando a limpeza do cache de certificados.");

                // This throws DirectoryNotFoundException when the Cert folder does not exist yet,
                // as on a first run; the catch below only logs it.
                var arquivosParaDeletar = Directory.GetFiles(ObterDiretorioCertificado());

                logger.Debug($"Removendo caches de {arquivosParaDeletar.Length} arquivos.");

                foreach (var arquivo in arquivosParaDeletar)
                {
                    File.Delete(arquivo);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed. A throw here would escape the static
                // constructor and make every later use of CurlRequest fail with
                // TypeInitializationException.
                logger.Error("Erro ao limpar diretório de cache dos certificados.", ex);
            }
        }


        private static string ObterDiretorioCertificado()
        {
            // The path is relative to the application base directory, not the working directory,
            // so the cache location does not depend on how the process was started.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cert");
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int chmod(string caminho, int modo);

        /// <summary>
        /// Writes the private key readable by the current account only: through an ACL on Windows,
        /// elsewhere through mode 0600, set while the file is still empty.
        /// </summary>
        private static void GravarChavePrivada(string arquivo, byte[] conteudo)
        {
            // CreateNew below fails if the file exists, so any stale key is removed first;
            // File.Delete does nothing when the file is absent.
            File.Delete(arquivo);
            // A '/' separator marks a Unix-like system, where permissions are set with chmod
            // rather than with an ACL.
            if (Path.DirectorySeparatorChar == '/')
            {
                using (var stream = new FileStream(arquivo, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    // Octal 600 is 384, meaning read and write for the owner only. A non-zero
                    // return aborts before any key bytes reach the file.
                    if (chmod(arquivo, Convert.ToInt32("600", 8)) != 0)
                        throw new IOException($"Não foi possível restringir o acesso à chave privada '{arquivo}'.");
                    stream.Write(conteudo, 0, conteudo.Length);
                }
                return;
            }

            var seguranca = new FileSecurity();
            // This turns off inheritance and drops inherited rules, so the folder's permissions
            // cannot widen access; only the rule added next applies.
            seguranca.SetAccessRuleProtection(true, false);
            seguranca.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, AccessControlType.Allow));
            using (var stream = new FileStream(arquivo, FileMode.CreateNew, FileSystemRights.Write, FileShare.None, 4096, FileOptions.None, seguranca))
            {
                stream.Write(conteudo, 0, conteudo.Length);
            }
        }

        public Resposta FazerRequisicao(CurlWebRequest requisicao)
        {
            try
            {
                var arquivoCertificado = string.Empty;
                var arquivoChavePrivada = string.Empty;
                if (requisicao.Certificate != null)
                {
                    var diretorioTrabalho = ObterDiretorioCertificado();

                    logger.Info($"Diretório para armazenamento de certificados: '{diretorioTrabalho}'");

                    if (!Directory.Exists(diretorioTrabalho))
                    {
                        Directory.CreateDirectory(diretorioTrabalho);
                    }
                    // The thumbprint keys the cache: the same certificate always maps to the same
                    // .crt and .key pair, so later requests skip the export.
                    var thumbprint = requisicao.Certificate.Certificado.Thumbprint;
                    arquivoCertificado = Path.Combine(diretorioTrabalho, thumbprint + ".crt");
                    arquivoChavePrivada = Path.Combine(diretorioTrabalho, thumbprint + ".key");
                    // If either file is missing, both are exported again, which overwrites any
                    // partial pair.
                    if (!File.Exists(arquivoCertificado) || !File.Exists(arquivoChavePrivada))
                    {
                        lock (lockOn)
                        {
                            var stopwatch = Stopwatch.StartNew();

                            logger.Debug($"Exportanto certificado {requisicao.Certificate.Certificado.SubjectName.Name}");
                            // ReSharper disable once TooWideLocalVariableScope
                            // ReSharper disable once RedundantAssignment
                            byte[] pemCertificado;

                            // ReSharper disable once RedundantAssignment
                            byte[] pemChavePrivada;

                            // ReSharper disable once InvertIf
                            if (
                                ExportadorCertificado.ExportarCertificadoEChavePrivadaComoPEM(
                                    requisicao.Certificate.Certificado,
                                    out pemCertificado,
                                    out pemChavePrivada))
                            {
                                // The certificate is public data and is written normally; the key
                                // goes through GravarChavePrivada so that access to it is
                                // restricted.
                                File.WriteAllBytes(arquivoCertificado, pemCertificado);
                                GravarChavePrivada(arquivoChavePrivada, pemChavePrivada);
                                stopwatch.Stop();
                                logger.Debug($"Levou {stopwatch.ElapsedMilliseconds} milisegundos para exportar o certificado");
                            }
                            else
                            {
                                logger.Error("Não foi possível exportar o certificado para uso");
                                // SecureChannelFailure marks this as a certificate problem for
                                // callers that inspect WebException.Status; the outer catch logs
                                // the exception and rethrows it.
                                throw new WebException(
                                    "Não foi possível exportar o certificado para uso",
                                    WebExceptionStatus.SecureChannelFailure);
                            }
                        }
                    }
                    else
                    {
                        logger.Warn($"Reutilizando certificado exportado");
                    }
                }
                else
                {
                    logger.Warn("Nenhum certificado informado");
                }

                var curlDataWriter = new CurlDataWriter();
                var curlDataReader = new CurlDataReader();
                var curlDebugLogger = new CurlDebugLogger();
                var resultado = new Resposta();

                // Disposing the handle after the response is copied releases the native curl
                // handle, while resultado keeps its own copied arrays.
                using (var easy = new Easy())
                {
                    var totalStopwatch = Stopwatch.StartNew();

                    #region Settings

                    easy.SetOpt(CURLoption.CURLOPT_URL, requisicao.RequestUri.AbsoluteUri);
                    // Redirects are followed, so the status read afterwards belongs to the final
                    // response, and the header buffer collects the header lines of every response
                    // in the chain.
                    easy.SetOpt(CURLoption.CURLOPT_FOLLOWLOCATION, true);

                    // Only POST is set explicitly; any other method string leaves libcurl on its
                    // default GET.
                    if (requisicao.Method.ToUpperInvariant() == "POST")
                    {
                        easy.SetOpt(CURLoption.CURLOPT_POST, true);
                    }

                    // Only the headers appended here reach the server; of the request's Headers
                    // collection, just SOAPAction is copied.
                    var headers = new Slist();

                    // Adicionado pois o cabeçalho está faltando.
                    if (!string.IsNullOrWhiteSpace(requisicao.ContentType))
                    {
                        headers.Append(@"Content-Type: " + requisicao.ContentType);
                    }

                    // Adicionado pois o cabeçalho está faltando.
                    if (requisicao.ContentLength > 0)
                    {
                        headers.Append(@"content-length: " + requisicao.ContentLength);
                    }
                    else
                    {
                        // When ContentLength is not positive, the size of the buffered body is
                        // used: a 512-byte body with ContentLength 0 sends content-length: 512.
                        headers.Append(@"content-length: " + requisicao.MemoryStream.ToArray().Length);
                    }

                    var soapAction = requisicao.Headers["SOAPAction"];
                    if (!string.IsNullOrWhiteSpace(soapAction))
                    {
                        headers.Append(@"SOAPAction: " + soapAction);
                    }

                    // Desabilito o expect: 100 - passado na interface do WebRequest 
                    headers.Append("Expect:"); // empty Expect header

                    easy.SetOpt(CURLoption.CURLOPT_HTTPHEADER, headers);
                    // Note: It's not neccessary to use the Slist.Cleanup() method. Garbage collection and
                    //   Curl.GlobalCleanup() will take care of it.

                    var debugFunction = new Easy.DebugFunction(curlDebugLogger.HandleDebug);
                    // Verbose mode is what makes libcurl call the debug callback; without it, the
                    // transcript logged on failure would be empty.
                    easy.SetOpt(CURLoption.CURLOPT_VERBOSE, 5L);
                    easy.SetOpt(CURLoption.CURLOPT_DEBUGFUNCTION, debugFunction);

                    var headerFunction = new Easy.HeaderFunction(curlDataWriter.HandleHeader);
                    easy.SetOpt(CURLoption.CURLOPT_HEADERFUNCTION, headerFunction);

                    var writeFunction = new Easy.WriteFunction(curlDataWriter.HandleWrite);
                    easy.SetOpt(CURLoption.CURLOPT_WRITEFUNCTION, writeFunction);

                    var readFunction = new Easy.ReadFunction(curlDataReader.HandleRead);
                    easy.SetOpt(CURLoption.CURLOPT_READFUNCTION, readFunction);
                    // ToArray copies the whole buffer regardless of the stream's position, so the
                    // body is read from a fresh copy starting at 0, wherever the caller's writes
                    // left the original stream.
                    easy.SetOpt(
                        CURLoption.CURLOPT_INFILE,
                        new MemoryStream(requisicao.MemoryStream.ToArray()));

                    // The SSL context callback returns CURLE_OK without changing the context, and
                    // peer verification stays on through the next option.
                    var sslCtxFunction = new Easy.SSLContextFunction(OnSSLContext);
                    easy.SetOpt(CURLoption.CURLOPT_SSL_CTX_FUNCTION, sslCtxFunction);
                    easy.SetOpt(CURLoption.CURLOPT_SSL_VERIFYPEER, 1L);

                    if (requisicao.Certificate != null)
                    {
                        easy.SetOpt(CURLoption.CURLOPT_SSL_CTX_DATA, requisicao.Certificate);
                        easy.SetOpt(CURLoption.CURLOPT_SSLCERTTYPE, "PEM");
                        // These point libcurl at the PEM files exported above; the .crt file holds
                        // the certificate followed by its chain elements.
                        easy.SetOpt(CURLoption.CURLOPT_SSLCERT, arquivoCertificado);

                        easy.SetOpt(CURLoption.CURLOPT_SSLKEYTYPE, "PEM");
                        easy.SetOpt(CURLoption.CURLOPT_SSLKEY, arquivoChavePrivada);
                    }


                    if (requisicao.Proxy != null)
                    {
                        var proxy = requisicao.Proxy;
                        var uriProxy = proxy.GetProxy(requisicao.RequestUri);
                        logger.Debug($"Requisicao com proxy: {uriProxy.AbsoluteUri}");
                        easy.SetOpt(CURLoption.CURLOPT_PROXY, uriProxy.AbsoluteUri);

                        if (proxy.Credentials != null)
                        {
                            logger.Debug("Proxy com autenticacao");
                            // CURLAUTH_ANY lets libcurl choose whichever scheme the proxy
                            // advertises instead of forcing one.
                            easy.SetOpt(CURLoption.CURLOPT_PROXYAUTH, CURLhttpAuth.CURLAUTH_ANY);
                            var credentialProxy = proxy.Credentials.GetCredential(uriProxy, "");
                            easy.SetOpt(
                                CURLoption.CURLOPT_PROXYUSERPWD,
                                $"{credentialProxy.UserName}:{credentialProxy.Password}");
                        }
                    }
                    else
                    {
                        logger.Debug("Requisicao sem proxy");
                    }


                    // TotalSeconds converts the millisecond Timeout into the seconds
                    // CURLOPT_TIMEOUT expects: the default 100000 gives 100, and 1500 gives 1.5.
                    var timeout = TimeSpan.FromMilliseconds(requisicao.Timeout);
                    easy.SetOpt(CURLoption.CURLOPT_TIMEOUT, timeout.TotalSeconds);

                    // The credential is looked up for the request URI under the basic scheme; null
                    // Credentials or no match leaves HTTP authentication unset.
                    var credential = requisicao.Credentials?.GetCredential(requisicao.uri, "basic");

                    if (credential != null)
                    {
                        // Only Basic is enabled, matching the scheme requested above; the user
                        // name and password are joined with a colon.
                        easy.SetOpt(CURLoption.CURLOPT_HTTPAUTH, CURLhttpAuth.CURLAUTH_BASIC);
                        easy.SetOpt(
                            CURLoption.CURLOPT_USERPWD,
                            $"{credential.UserName}:{credential.Password}");
                    }

                    // This call blocks until the transfer ends, and the callbacks fill the writer
                    // and the debug logger while it runs.
                    var curlCode = easy.Perform();

                    totalStopwatch.Stop();

                    logger.Debug($"Levou {totalStopwatch.ElapsedMilliseconds} milisegundos para realizar a requisicao");

                    #endregion

                    #region Resposta

                    // CURLE_OK means the exchange completed, not that the status was a success; a
                    // 404 still lands here.
                    if (curlCode == CURLcode.CURLE_OK)
                    {
                        var status = 0;
                        easy.GetInfo(CURLINFO.CURLINFO_HTTP_CODE, ref status);

                        resultado.CodigoResposta = status;
                        resultado.Conteudo = curlDataWriter.Written.ToArray();
                        resultado.Headers = curlDataWriter.Header.ToArray();

                        // ReSharper disable once InvertIf
                        if (status != 200)
                        {
                            // Non-200 statuses are logged with the transcript but still returned,
                            // and the caller decides what counts as a failure.
                            logger.Error($"Resposta recebida '{status}' não é 200");
                            logger.Error("Inicio do log da comunicação");
                            logger.Error(curlDebugLogger.DebugAsString);
                            logger.Error("Fim do log da comunicação");
                        }
                    }
                    else
                    {
                        logger.Error(
                            $"Não foi possível realizar a comunicação com '{requisicao.uri.AbsoluteUri}'. Retorno recebido '{curlCode}'");
                        logger.Error("Inicio do log da comunicação");
                        logger.Error(curlDebugLogger.DebugAsString);
                        logger.Error("Fim do log da comunicação");

                        // Transport failures such as DNS, connect, TLS or timeout errors all
                        // surface as SendFailure; the curl code appears only in the message.
                        throw new WebException(
                            $"Não foi possível realizar a comunicação com '{requisicao.uri.AbsoluteUri}'. Retorno recebido '{curlCode}'",
                            WebExceptionStatus.SendFailure);
                    }

                    #endregion
                }

                return resultado;
            }
            catch (Exception e)
            {
                logger.Error($"Não foi possível realizar a requisição: {e.Message}");
                logger.Error(e);
                // The bare throw keeps the original stack trace; every failure is logged here,
                // including those already logged above.
                throw;
            }
        }

        private CURLcode OnSSLContext(SSLContext ctx, object extraData)
        {
            return CURLcode.CURLE_OK;
        }
    }
}
