/*
 * Replaces placeholder elements in a document with signatures. TrocarTag clears the stored list,
 * removes every element with the given tag name while recording its reference, nivel, namespace
 * and DsigExcC14 attributes, then calls the IAssinadorXml once per recorded entry, in document
 * order, on the same document. Assinaturas keeps the entries of the latest call and can be read by
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class TrocadorTagXml : ITrocadorTagXml
    {
        /// <summary>
        /// Refilled on each TrocarTag; entries follow the placeholders' document order.
        /// </summary>
        public IList<InformacoesTrocadorTagXml.InformacaoAssinatura> Assinaturas { get; private set; }

        private readonly IAssinadorXml assinador;
        private const string MensagemExcecaoSemAtributoTag = "O atributo 'nivel' é obrigatório.";

        public TrocadorTagXml(IAssinadorXml assinador)
        {
            this.assinador = assinador;
            Assinaturas = new List<InformacoesTrocadorTagXml.InformacaoAssinatura>();
        }

        public XmlDocument TrocarTag(XmlDocument xml, string tag, X509Certificate2 certificado)
        {
            Assinaturas.Clear();
            RemoverTags(xml, tag);
            return AssinarXml(xml, certificado);
        }

        private void RemoverTags(XmlDocument xml, string tagName)
	    {
            XmlNodeList nodes = xml.GetElementsByTagName(tagName);
		    // Count is taken first because the list is live and each removal shrinks it, so the
		    // loop always takes nodes[0]; e.g. with 3 placeholders it removes index 0 three times.
		    int length = nodes.Count;

		    for (int i = 0; i < length; i++)
		    {
                SalvarInformacoes(nodes[0]);
			    XmlNode node = nodes[0].ParentNode;
			    if (node != null) node.RemoveChild(nodes[0]);
		    }
	    }

        private void SalvarInformacoes(XmlNode xmlNode)
        {
            XmlAttribute referenciaElement, nivelElement, namespaceElement, useDsigExcC14Element;
            if (xmlNode.Attributes != null)
            {
                referenciaElement = xmlNode.Attributes["reference"];
                nivelElement = xmlNode.Attributes["nivel"];
                namespaceElement = xmlNode.Attributes["namespace"];
                useDsigExcC14Element = xmlNode.Attributes["DsigExcC14"];
            }
            else
            {
                throw new ArgumentException(MensagemExcecaoSemAtributoTag);
            }

            // A missing reference becomes empty, which the signer turns into Uri "" covering the
            // whole document; a missing namespace also becomes empty.
            string reference = referenciaElement == null ? string.Empty : referenciaElement.InnerText;
            string @namespace = namespaceElement == null ? string.Empty : namespaceElement.InnerText;


            // A placeholder without nivel throws after earlier placeholders have already been
            // removed from the document.
            if (nivelElement == null) throw new ArgumentException(MensagemExcecaoSemAtributoTag);

            var informacao = new InformacoesTrocadorTagXml.InformacaoAssinatura(reference,
                                                                                nivelElement.InnerText,
                                                                                @namespace,
                                                                                useDsigExcC14Element != null && (useDsigExcC14Element.InnerText == "true"));

            Assinaturas.Add(informacao);
        }

        private XmlDocument AssinarXml(XmlDocument xml, X509Certificate2 certificado)
        {
            // Each call removes a signature already under the same parent, so two entries with the
            // same nivel leave only the last one's signature.
            foreach (var informacao in Assinaturas)
            {
                xml = assinador.AssinarXml(certificado, xml, informacao.Reference, informacao.Nivel, informacao.Namespace, informacao.UseDsigExcC14);
            }
            return xml;
        }
    }
}
