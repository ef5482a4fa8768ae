/*
 * Holds one string, Conteudo, as the payload passed between the side that asks for printing and
 * the print service. The parameterless constructor and public setter let a serializer create the
 * object empty and fill it afterwards.
 */
namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Representa o objeto que é transferindo de quem solicita a impressão para quem solicita.
    /// </summary>
    public class ObjetoTransmissao
    {
        /// <summary>
        /// O construtor serve para marcar o conteúdo que está sendo serializado como o tipo.
        /// </summary>
        /// <param name="conteudo">Conteúdo de que está sendo serializado, ou seja o tipo dos objetos.</param>
        public ObjetoTransmissao(string conteudo)
        {
            Conteudo = conteudo;
        }

        public ObjetoTransmissao()
        {            
        }

        public string Conteudo { get; set; }
    }
}
