/*
 * Holds optional outgoing proxy settings and builds an IWebProxy from them. The password is kept
 * in memory in Senha and reaches XML only through SenhaCriptografada.
 */
using System.Net;
using System.Xml.Serialization;
using Belririx.Core.Dominio.Servicos.Criptografia;

namespace PrintService.Dominio.Configuracao
{
    public class ConfiguracaoProxy
    {
        public string EnderecoServidor { get; set; }

        public string Usuario { get; set; }

        [XmlIgnore]
        public string Senha { get; set; }

        /// <summary>
        /// The getter encrypts Senha on every read and the setter decrypts into Senha, so a
        /// serializer handles only the encrypted text.
        /// </summary>
        public string SenhaCriptografada {
            get { return CryptHelper.Criptografar(Senha); }
            set
            {
                Senha = CryptHelper.Descriptografar(value);
            }
        }

        public IWebProxy Proxy
        {
            get
            {
                // A blank or missing address means no proxy at all, so callers receive null.
                if (string.IsNullOrWhiteSpace(EnderecoServidor))
                {
                    return null;
                }

                var webProxy = new WebProxy(EnderecoServidor);

                // Credentials are attached only when a user name is set; otherwise the proxy is
                // used without credentials.
                if (!string.IsNullOrWhiteSpace(Usuario))
                {
                    webProxy.Credentials = new NetworkCredential(Usuario, Senha);
                }

                return webProxy;
            }
        }
    }
}
