using PrintService.ImpressaoGDI.GeracaoPDF;
using PrintService.ImpressaoGDI.Dispositivo;

namespace PrintService.ImpressaoGDI.Formatador
{
    /// <summary>
    /// Interface que trabalha na internação para informar que o formatador permitido somente deve impactar em 
    /// informar algo para impressão da impressora, interna do sistema, qualquer outra implementação de 
    /// pdf por terceiros está proibida
    /// </summary>
    /// <typeparam name="TDadosImpressao">Type contendo os dados da classe que será utilizada para pdf</typeparam>
    internal interface IGeradorPdfCupom<in TDadosImpressao> where TDadosImpressao : IDadosImpressaoCupom
    {
        /// <summary>
        /// Returns the PDF as raw bytes, where the printer generator returns an EntidadeImpressao.
        /// The interface is internal, so only this assembly can implement it. TDadosImpressao is
        /// contravariant ("in"), so a generator written for a broader IDadosImpressaoCupom type can
        /// also serve a more derived data type.
        /// </summary>
        byte[] GerarPDF(TDadosImpressao dadosImpressao);
    }
}
