/*
 * Checks an XML digital signature with SignedXml and reports the outcome as a boolean, collecting
 * failure messages in LstMsg instead of throwing. Validar first checks a copy of the whole
 * document with its root attributes removed. If that fails, ValidarParentNode checks the signature
 * again using only the element that contains it.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Belririx.Core.Dominio.Excecoes;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class ValidadorAssinaturaDigitalXml : IValidadorXmlDocumentoFiscal
    {
        public virtual List<string> LstMsg { get; private set; }

        public ValidadorAssinaturaDigitalXml()
        {
            LstMsg = new List<string>();
        }

        public virtual bool Validar(XmlDocument documentoXml)
        {
            // The copy keeps the attribute removal below from touching the caller's document. It
            // is made outside the try, so a failure here propagates as an exception.
            XmlDocument documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(documentoXml.OuterXml);
            // Messages are reset on every call, so LstMsg holds only the latest validation.
            LstMsg = new List<string>();

            try
            {
                var doc = documento;

                if (doc.DocumentElement != null)
                {
                    XmlAttributeCollection attColl = doc.DocumentElement.Attributes;
                    attColl.RemoveAll();
                }

                var signedXml = new SignedXml(doc);

                var nodeList = doc.GetElementsByTagName("Signature");
                // Exactly one element named Signature is required; none or several are reported as
                // a missing signature.
                if(nodeList.Count != 1)
                    throw new CryptographicException("Xml não possui assinatura digital.");

                signedXml.LoadXml((XmlElement)nodeList[0]);
                var keyInfo = signedXml.KeyInfo;

                var checkedSignature = signedXml.CheckSignature();

                if(!checkedSignature)
                    checkedSignature = ValidarParentNode(documentoXml);

                // A signature that verifies still fails when KeyInfo is empty.
                if (keyInfo.Count == 0 || !checkedSignature)
                    throw new CryptographicException("Assinatura digital do Xml inválida.");

                return true;
            }
            catch (CryptographicException ce)
            {
                LstMsg.Add(ce.Message);
                return false;
            }
            catch (Exception e)
            {
                LstMsg.Add(string.Format("Erro inesperado ao validar assinatura do Xml. Mensagem: {0}", e.Message));
                return false;
            }
        }

        private static bool ValidarParentNode(XmlDocument documentoXml)
        {
            var nodeList = documentoXml.GetElementsByTagName("Signature");

            // Only the first Signature element is checked, because the loop returns on its first
            // pass.
            foreach (XmlElement item in nodeList)
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(item.ParentNode.OuterXml);
                var signedXml = new SignedXml(doc);

                var signatureNodeList = doc.GetElementsByTagName("Signature");
                signedXml.LoadXml((XmlElement)signatureNodeList[0]);

                var result = signedXml.CheckSignature();

                return result;
            }

            return false;
        }
    }
}
