/*
 * Declares signing an XmlDocument with an X509Certificate2 and returning an XmlDocument.
 * Successive overloads add a referenceUri, then a useDsigExcC14 flag that defaults to false.
 */
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface IAssinadorXml
    {
       XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string nivelAssinatura, string nameSpace);
       XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri,string nivelAssinatura, string nameSpace);
       XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string nameSpace, bool useDsigExcC14 = false);
    }
}
