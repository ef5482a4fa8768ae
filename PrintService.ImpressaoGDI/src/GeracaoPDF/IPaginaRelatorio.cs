using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
    /// <summary>
    /// Representa o contrato necessário para a geração e manipulação de página de relatório
    /// </summary>
    public interface IPaginaRelatorio
    {
        /// <summary>
        /// Adicionar um objeto que deve ser apresentado no relatório
        /// </summary>
        /// <param name="posicaoX">Posição X em que o objeto deve ficar</param>
        /// <param name="posicaoY">Posição Y em que o objeto deve ficar</param>
        /// <param name="objetoRelatorio">Objeto que vai ser inserido na página</param>
        void AdicionarObjeto(double posicaoX, double posicaoY, RepObj objetoRelatorio);
    }
}
