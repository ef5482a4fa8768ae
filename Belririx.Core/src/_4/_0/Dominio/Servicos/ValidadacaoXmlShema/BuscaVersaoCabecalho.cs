/*
 * Base class for reading the version of an XML header. Subclasses choose the tag, and the helper
 * returns the "versao" attribute of the first element with that name anywhere in the document.
 */
using System.Xml;



namespace Belririx.Core._4._0.Dominio.Servicos.ValidadacaoXmlShema
{
    public abstract class BuscaVersaoCabecalho : IBuscaVersaoCabecalho
    {
        public abstract string BuscarVersaoCabecalho(XmlDocument xmlDocument);

        protected static string BuscaVersaoCabecalhoXml(XmlDocument xml, string tag)
        {
            var nDadosEmitente = xml.GetElementsByTagName(tag);
            // A missing tag throws an XmlException whose message includes the whole document's
            // InnerXml.
            if (nDadosEmitente == null || nDadosEmitente.Count == 0 )
                throw new XmlException(string.Format("Não foi encontrada a tag {0} no arquivo xml: {1}", tag, xml.InnerXml));

            // Only the first match is read, even if the tag appears more than once.
            var versaoEmitente = nDadosEmitente[0].Attributes.GetNamedItem("versao");
            if (versaoEmitente == null)
                throw new XmlException(string.Format("Não foi encontrado o atributo versão na {0} infCte", tag));

            return versaoEmitente.Value;


        }
    }
}
