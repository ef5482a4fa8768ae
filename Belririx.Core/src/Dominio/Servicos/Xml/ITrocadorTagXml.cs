/*
 * Declares replacing a named tag in an XmlDocument using an X509Certificate2, returning an
 * XmlDocument.
 */
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface ITrocadorTagXml
    {
        XmlDocument TrocarTag(XmlDocument xml, string tag, X509Certificate2 certificado);
    }
}
