/*
 * Maps one Pagina element of a print template: the template it belongs to, its page number within
 * that template, the page size set in Word, and its Campo elements. The converter copies the name,
 * number and size into a PaginaImpressao and turns each Campo into a printable element, in the
 * order they appear.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Tag "Pagina" do template de impressão, que é somente um objeto de valor transitório, assim para facilitar a criação de um objeto de 
    /// impressão executável, por isso nele existem poucas regras de negócio.
    /// </summary>
    [XmlRoot(ElementName = "Pagina")]
    [XmlType(TypeName = "Pagina")]
    public class TemplatePagina
    {
        /// <summary>
        /// Unlike the other constructor, this one does not create Campos. The list exists only if
        /// the serializer assigns one.
        /// </summary>
        public TemplatePagina()
        {
        }

        /// <summary>
        /// Construtor criado para indicar o template que pertence a página.
        /// O nome do template tem que ser o nome que está na tag "Template" ou o número do Template, sendo a numeração começando por 1.
        /// E assim que foi criado as paginas, elas tem que estar em sequência.
        /// </summary>
        /// <param name="template">Nome do template que a página pertence</param>
        public TemplatePagina(string template, int pagina = 1)
        {
            // The page number defaults to 1 when it is not given. Campos starts empty, so fields
            // can be added right away.
            Template = template;
            NumeroPaginaTemplate = pagina;
            Campos = new List<TemplateCampo>();
        }

        /// <summary>
        /// Nome do template que pertencera aquela página.
        /// Caso esse campo esteja nulo ou que não contenha o número da página
        /// o preenchimento é feito por ordem de aparecimento.
        /// </summary>
        [XmlAttribute]
        public string Template { get; set; }

        /// <summary>
        /// numero da página pertencente ao template.
        /// Caso esse campo não contenha o preenchimento, será contabilizado por ordem de aparecimento.
        /// </summary>
        [XmlAttribute]
        public int NumeroPaginaTemplate { get; set; }

        /// <summary>
        /// Largura da Página de Template. O preenchimento é feito juntamente com o tamanho da página do template
        /// na ferramenta do WORD.
        /// Obs: Trata-se de um campo <B>OBRIGATÓRIO</B>.
        /// </summary>
        [XmlAttribute]
        public float LarguraTemplate { get; set; }

        /// <summary>
        /// Altura da Página de Template. O preenchimento é rtambém feito juntamente com o tamanho da página do template
        /// na ferramenta do WORD.
        /// Obs: Trata-se de um campo <B>OBRIGATÓRIO</B>.
        /// </summary>
        [XmlAttribute]
        public float AlturaTemplate { get; set; }

        /// <summary>
        /// Relação de elementos cadastrados na template. Esses elementos somente serão carregados corretamente caso 
        /// a página corresponda realmente ao template.
        /// </summary>        
        public List<TemplateCampo> Campos { get; set; }
    }
}
