/*
 * Computes the DigestValue that an enveloped XML-DSig signature over a given element would carry,
 * without needing a certificate. It copies the parent of the first element matching
 * nivelAssinatura in the given namespace into a new document, signs a reference to referenceUri
 * there with an RSA key from a named CSP container, and returns the DigestValue text of the
 * generated Signature. The key only lets ComputeSignature run, because the digest depends on the
 * referenced content and transforms, not on the key. The constructor flag selects the CSP flags
 * tried first.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using log4net;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class CalculadorDigestValue : ICalculadorDigestValue
    {
        private const CspProviderFlags CspProviderFlagsAzure = CspProviderFlags.UseDefaultKeyContainer;
        private const string ContainerName = "Exponent1";
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public const string BelririxNamespacePrefix = "belririx";
        
        public CalculadorDigestValue()
            : this(false)
        {
        }

        /// <summary>
        /// NoFlags unless the constructor was asked for the default key container.
        /// </summary>
        private readonly CspProviderFlags flags = CspProviderFlags.NoFlags;

        public CalculadorDigestValue(bool rodandoNoAzure)
        {
            if (rodandoNoAzure)
                flags = CspProviderFlags.UseDefaultKeyContainer;
        }

        public string Calcular(XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string @namespace)
        {

            var rsaCryptoServiceProvider = ObterRsaCryptoServiceProvider();

            var xmlNameSpaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNameSpaceManager.AddNamespace(BelririxNamespacePrefix, @namespace);

            string xPath = String.Format("//{0}:{1}", BelririxNamespacePrefix, nivelAssinatura);
            // Only the first matching element is used.
            var documentNode = xmlDoc.SelectSingleNode(xPath, xmlNameSpaceManager);

            if (documentNode == null)
                throw new InvalidOperationException(string.Format("Não foi possível localizar o elemento '{0}' para o cálculo do DigestValue", xPath));

            if (documentNode.ParentNode == null)
                throw new InvalidOperationException(
                    string.Format("Não foi possível localizar o elemento pai do elemento '{0}' para o cálculo do DigestValue", xPath));

            XmlDocument signedDoc = new XmlDocument();
            // Importing the parent into a fresh document leaves the source unchanged and limits
            // reference resolution to that subtree; with an empty referenceUri the digest covers
            // this copy.
            signedDoc.AppendChild(signedDoc.ImportNode(documentNode.ParentNode, true));

            SignedXml sig = new SignedXml(signedDoc);

            // Same rule as the signer: "" stays empty, any other value gets a leading "#".
            Reference reference = new Reference { Uri = referenceUri == string.Empty ? string.Empty : "#" + referenceUri };

            // Only the enveloped transform is added here, with no canonicalization transform like
            // the one AssinadorXml adds.
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);

            sig.SigningKey = rsaCryptoServiceProvider;
            sig.AddReference(reference);

            // KeyInfo stays empty because only the digest is read from the result.
            KeyInfo x509Data = new KeyInfo();
            sig.KeyInfo = x509Data;
            sig.ComputeSignature();

            var signature = sig.GetXml();

            // DigestValue is looked up by tag name inside the generated Signature, which holds the
            // single reference added above.
            var digestValueNodes = signature.GetElementsByTagName("DigestValue");
            if (digestValueNodes.Count == 0)
                throw new NotSupportedException("Não foi gerado um elemento 'DigestValue' após a geração do 'DigestValue'");

            return digestValueNodes[0].InnerText;
        }

        private RSACryptoServiceProvider ObterRsaCryptoServiceProvider()
        {
            // The first attempt uses the flags chosen in the constructor.
            try
            {
                CspParameters cspParameters = new CspParameters { KeyContainerName = ContainerName, KeyNumber = 1, Flags = flags };
                return new RSACryptoServiceProvider(cspParameters);
            }
            catch (CryptographicException e)
            {
                logger.ErrorFormat("Erro ao instanciar 'RSACryptoServiceProvider' com as flags '{0}', será tentado instanciar com a flag 'UseMachineKeyStore'. Exceção: {1}", flags, e);
                // Fallback with the same container and key number in the machine key store; if
                // this also fails, the exception reaches Calcular's caller.
                CspParameters cspParameters = new CspParameters { KeyContainerName = ContainerName, KeyNumber = 1, Flags = CspProviderFlags.UseMachineKeyStore };
                return new RSACryptoServiceProvider(cspParameters);
            }
        }
    }
}
