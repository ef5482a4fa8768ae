/*
 * Declares computing a digest string from a document, reference URI, signing level and namespace.
 */
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface ICalculadorDigestValue
    {
        string Calcular(XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string @namespace);
    }
}
