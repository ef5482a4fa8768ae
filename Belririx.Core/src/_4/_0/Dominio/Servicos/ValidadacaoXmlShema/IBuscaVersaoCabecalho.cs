/*
 * Declares one lookup that returns a version string from an XmlDocument.
 */
using System.Xml;

namespace Belririx.Core._4._0.Dominio.Servicos.ValidadacaoXmlShema
{
    public interface IBuscaVersaoCabecalho
    {
        string BuscarVersaoCabecalho(XmlDocument xmlDocument);
    }
}
