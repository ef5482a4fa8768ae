/*
 * Root Template element of an XML print template: a document name and its pages. The constructor
 * creates an empty Paginas list, so a template with no Pagina elements still gives a list the
 * converter can loop over.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Esse objeto de valor(transitório) é o responsável pela serialização dos objetos de template, que são construídos no Word
    /// assim contendo unicamente a tag "Template", não contendo nenhum dado executável em impressão, assim sendo necessário converter
    /// esse objeto em um válido para impressão.
    /// </summary>
    [XmlRoot(ElementName = "Template")]
    public class TemplateImpressao
    {
        public TemplateImpressao()
        {
            Paginas = new List<TemplatePagina>();
        }

        public string NomeDocumento { get; set; }

        public List<TemplatePagina> Paginas { get; set; }
    }
}
