using PrintService.Dominio.Configuracao;
using PrintService.ImpressaoGDI.Formatador;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    /// <summary>
    /// Representa o contrato de um dispositivo que gera documentos PDF
    /// </summary>
    public interface IDispositivoGeracaoPDF
    {
        /// <summary>
        /// Retorna a implementação de um gerador PDF
        /// </summary>
        /// <typeparam name="TDadosImpressao">Tipo de dados em que será utilizado como referecia na geração PDF</typeparam>
        /// <param name="qtdeCaracteresPorLinha">Qtde de caracteres por linha na qual o gerador PDF tem que considerar</param>
        /// <returns></returns>
        GeradorPdfCupomBase<TDadosImpressao> GeradorPDF<TDadosImpressao>(int qtdeCaracteresPorLinha) where TDadosImpressao : IDadosImpressaoCupom;
    }
}
