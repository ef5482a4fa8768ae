/*
 * Applies process-wide HTTPS settings when constructed: it turns on Expect: 100-continue, makes
 * TLS 1.2 the only protocol, and attaches a server certificate callback that logs details of each
 * check and accepts a certificate only when there are no policy errors. It also implements the
 * older ICertificatePolicy check, which logs the request URI, the problem code and its enum name,
 * and accepts only code zero.
 */
using System;
using System.Net;
using System.Reflection;
using System.Web;
using log4net;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class PoliticaCertificados : ICertificatePolicy
    {
        private static readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static System.Net.Security.RemoteCertificateValidationCallback callBack;

        public PoliticaCertificados()
        {
            // Each construction appends one more handler to the static ServicePointManager
            // callback, so these settings reach later requests across the whole process.
            TratarValidacaoCertificadoSEFAZ();
        }

        /// <summary>
        /// Realiza configurações necessárias para validação dos certificados SEFAZ, que muitas vezes consta como válido,
        /// mas em algumas máquinas apresenta problemas de certificado inválido.
        /// Atenção:  Essas configurações precisam ser feitas antes de utilizar qualqur WebService através do Proxy da SEFAZ
        /// </summary>
        private void TratarValidacaoCertificadoSEFAZ()
        {
            System.Net.ServicePointManager.Expect100Continue = true;
            // Assignment replaces the protocol set rather than adding to it, so other protocols
            // are no longer offered.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        
            // Callback para validação de certificados. Caso tenham falhas a situação é reportada.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += 
            (sender, cert, chain, sslPolicyErrors) =>
            {
                // Logging is isolated so that a failing cast of sender to HttpWebRequest or a null
                // certificate only logs an error and cannot change the returned verdict.
                try
                {
                    logger.DebugFormat("Erro certificado: {0}", sslPolicyErrors);
                    logger.DebugFormat("Problema de certificado acessando: {0}", ((HttpWebRequest)sender).RequestUri);
                    logger.DebugFormat("Certificado: {0}", cert.Subject);
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Erro ao logar informações do problema com o certificado. Exceção: {0}.", ex);
                }

                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            };
        }

        public bool CheckValidationResult(ServicePoint srvPoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, WebRequest request, int problem)
        {
            logger.Debug("Problema de certificado ao acessar " + request.RequestUri);
            logger.DebugFormat("Código do problema 0x{0:X8},", problem);
            logger.Debug(this.GetProblemMessage((CertificateProblem)problem));
            // Zero means no problem, and any other code rejects the certificate.
            return problem == 0;
        }

        private string GetProblemMessage(CertificateProblem Problem)
        {
            string Message = "";
            CertificateProblem unspecified = CertificateProblem.Unspecified;
            string nameCertificateProblem =
                Enum.GetName(((object)unspecified).GetType(), (object)Problem);
            // GetName returns null when the code is not a defined CertificateProblem value, so an
            // undefined code yields the fixed unknown text instead of a name.
            if (nameCertificateProblem != null)
            {
                Message = Message + "-Certificateproblem:" + nameCertificateProblem;
            }
            else
            {
                Message = "Unknown Certificate Problem";
            }

            return Message;
        }
    }
}
