/*
 * Confirms that the DigestValue of a document's digital signature equals the digVal recorded in
 * its authorization protocol. The two values are read either from one document or from the
 * document and a separate protocol document. Both public overloads collect the node lists and pass
 * them to the private Validar, which turns every failure into a message in LstMsg and a false
 * result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Belririx.Core.Dominio.Excecoes;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class ValidadorDigitoValidadorXml : IValidadorDigitoValidadorXml
    {
        public List<string> LstMsg { get; private set; }

        public ValidadorDigitoValidadorXml()
        {
            LstMsg = new List<string>();
        }

        public bool Validar(XmlDocument documentoXmlValidar)
        {
            LstMsg = new List<string>();

            XmlNodeList digestValueAssinatura = documentoXmlValidar.GetElementsByTagName("DigestValue");
            XmlNodeList digestValueProtocolo = documentoXmlValidar.GetElementsByTagName("digVal");

            return Validar(digestValueAssinatura, digestValueProtocolo);
        }

        public bool Validar(XmlDocument documentoXml, XmlDocument documentoProtXml)
        {
            XmlNodeList digestValueAssinatura = documentoXml.GetElementsByTagName("DigestValue");
            XmlNodeList digestValueProtocolo = documentoProtXml.GetElementsByTagName("digVal");

            return Validar(digestValueAssinatura, digestValueProtocolo);
        }

        private bool Validar(XmlNodeList elementosDigestValue, XmlNodeList elementosDigVal)
        {
            // Messages are cleared on every validation, so LstMsg holds only the latest outcome.
            LstMsg = new List<string>();

            try
            {
                // Each list must hold exactly one element. digVal is checked first, so when both
                // are missing only its message is recorded.
                if (elementosDigVal.Count != 1)
                    throw new DigestValueInvalidoException("Não foi possível encontrar o DigVal do protocolo de autorização.");

                if (elementosDigestValue.Count != 1)
                    throw new DigestValueInvalidoException("Não foi possível encontrar o DigestValue da assinatura digital.");

                // The texts are compared ordinally and exactly, with no trimming, so surrounding
                // whitespace makes otherwise equal digests differ.
                if (elementosDigVal[0].InnerText != elementosDigestValue[0].InnerText)
                    throw new DigestValueInvalidoException("DigVal do protocolo de autorização difere do DigestValue da assinatura digital.");

                return true;
            }
            catch (DigestValueInvalidoException dve)
            {
                LstMsg.Add(dve.Message);
                return false;
            }
            catch (Exception e)
            {
                LstMsg.Add(string.Format("Erro inesperado ao validar digito validador do Xml. Mensagem: {0}", e.Message));
                return false;
            }
        }
    }
}
