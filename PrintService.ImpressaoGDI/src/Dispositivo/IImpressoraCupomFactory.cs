using PrintService.Dominio.Configuracao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    /// <summary>
    /// Representa uma fábrica de impressora de cupom não fiscal (Padrão)
    /// </summary>
    public interface IImpressoraCupomFactory
    {
        /// <summary>
        /// Retorna a implementação de dispositivo de impressão mediante os dados fornecidos
        /// </summary>
        /// <param name="tipoImpressora">Tipod e impressora na qual será utilizado para impressão</param>
        /// <param name="portaComunicacao">Porta de comunicação na qual a impressora esta configurada</param>
        /// <returns></returns>
        IDispositivoDeImpressao ObterPara(TipoImpressora tipoImpressora, string portaComunicacao);

        /// <summary>
        /// Retorna a implementação do dispositivo para impressão virtual, em formato console
        /// </summary>
        /// <returns></returns>
        IDispositivoDeImpressao ImpressaoConsole();

        /// <summary>
        /// Retorna a implementação do dispositivo que gera documentos PDF
        /// </summary>
        /// <returns></returns>
        IDispositivoGeracaoPDF GeracaoPDF();
    }
}
