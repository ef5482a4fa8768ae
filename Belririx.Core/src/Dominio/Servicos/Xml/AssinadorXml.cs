/*
 * Signs XML elements with an X.509 certificate as enveloped XML-DSig signatures. The first
 * overload finds the first element with the given tag, reads its Id attribute and passes it on as
 * the reference. The second overload fixes inclusive canonicalization. The third does the signing:
 * for each element in the given namespace whose local name matches, it removes a Signature already
 * under the element's parent, computes a new signature over the referenced Id and appends it to
 * that parent. The same XmlDocument instance is changed in place and returned.
 */
using System;
using System.Security.Cryptography.Xml;
using log4net;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class AssinadorXml : IAssinadorXml
    {
        public const string BelririxNamespacePrefix = "belririx";
        public const string SignatureNamespacePrefix = "signature";

        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string nivelAssinatura, string nameSpace)
        {
            // GetElementsByTagName matches the qualified name in any namespace, and only the first
            // match's Id is used even when several elements match.
            var element = xmlDoc.GetElementsByTagName(nivelAssinatura);

            if (element.Count == 0)
            {
                throw new ArgumentException(string.Format("Elemento '{0}' não encontrado no xml a ser assinado", nivelAssinatura));
            }

            // The attribute lookup is case-sensitive, so an element carrying "id" or "ID" fails
            // here with ArgumentException.
            var attributeId = element[0].Attributes["Id"];
            if (attributeId == null)
            {
                throw new ArgumentException(string.Format("Elemento '{0}', deve ter um atributo 'Id' para poder ser assinado", nivelAssinatura));
            }

            string refUri = attributeId.Value;
            return AssinarXml(certificate, xmlDoc, refUri, nivelAssinatura, nameSpace);
        }

        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string nameSpace)
        {
            return AssinarXml(certificate, xmlDoc, referenceUri, nivelAssinatura, nameSpace, false);
        }
        /// <summary>
        /// useDsigExcC14 selects exclusive canonicalization both for SignedInfo and for the
        /// reference transform; when false, SignedInfo keeps SignedXml's default method and the
        /// reference uses inclusive C14N.
        /// </summary>
        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string nameSpace, bool useDsigExcC14 = false)
        {
            // The check runs before any change to the document, so a missing certificate leaves it
            // untouched.
            if (certificate == null) throw new CertificadoNaoInformadoException();

            var xmlNameSpaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNameSpaceManager.AddNamespace(BelririxNamespacePrefix, nameSpace);
            xmlNameSpaceManager.AddNamespace(SignatureNamespacePrefix, "http://www.w3.org/2000/09/xmldsig#");

            // nivelAssinatura is matched inside nameSpace through the "belririx" alias, so the
            // element must be in that namespace.
            var nodesAssinar= xmlDoc.SelectNodes(string.Format("//{0}:{1}", BelririxNamespacePrefix, nivelAssinatura), xmlNameSpaceManager);
            // Each matched node gets its own signature, but every one of them references the same
            // referenceUri.
            foreach (XmlNode nodeAssinar in nodesAssinar)
            {
                //Existem apps que não assinam todos os elementos.
                //Dessa forma, a assinatura é removida do xml,
                //permitindo que mais  de uma assinatura seja efetuada
                var assinatura = nodeAssinar.ParentNode.SelectSingleNode(string.Format("{0}:Signature", SignatureNamespacePrefix), xmlNameSpaceManager);
                // Only the first Signature child of the parent in the xmldsig namespace is
                // removed, so repeating the call replaces that signature instead of adding another
                // beside it.
                if (assinatura != null) assinatura.ParentNode.RemoveChild(assinatura);

                // SignedXml is built on the whole document so the "#Id" reference can be resolved
                // anywhere in it.
                SignedXml signedXml = new SignedXml(xmlDoc);

                // Realiza normalização de acordo com as recomendações da SEFAZ
                //http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=ssgPCRvEaMc=
                if (useDsigExcC14)
                    signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;


                // An empty referenceUri gives Uri "", which in XML-DSig means the whole document;
                // otherwise, e.g., "NFe123" becomes "#NFe123".
                Reference reference = new Reference { Uri = referenceUri == string.Empty ? string.Empty : "#" + referenceUri };

                // The enveloped transform leaves the Signature element out of the digested
                // content, which matters when the reference covers the parent or the whole
                // document where the signature is appended.
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(env);

                // Realiza normalização de acordo com as recomendações da SEFAZ
                //http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=ssgPCRvEaMc=
                Transform c14n = null;
                if (useDsigExcC14)
                    c14n = new XmlDsigExcC14NTransform();
                else
                    c14n = new XmlDsigC14NTransform();
                reference.AddTransform(c14n);

                // The certificate must be loaded together with its private key for
                // ComputeSignature to sign.
                signedXml.SigningKey = certificate.PrivateKey;
                signedXml.AddReference(reference);

                KeyInfo keyInfo = new KeyInfo();

                // The certificate itself is written into KeyInfo, so a verifier can take the
                // public key from the signature.
                KeyInfoX509Data keyInfoX509Data = new KeyInfoX509Data(certificate);
                keyInfo.AddClause(keyInfoX509Data);
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();

                XmlElement xmlDigitalSignature = signedXml.GetXml();
                // The signature becomes the last child of the signed element's parent, which is
                // where the removal step looks for it on a later call.
                nodeAssinar.ParentNode.AppendChild(xmlDigitalSignature);
            }

            return xmlDoc;
        }
    }
}
