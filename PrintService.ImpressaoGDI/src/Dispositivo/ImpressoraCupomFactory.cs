/*
 * Maps a printer type to the device that builds coupon layouts for it, and also provides console
 * and PDF devices. The portaComunicacao string is passed only to the two A4 devices and the
 * Windows thermal device, while the four byte-stream types share the serial device. Any other
 * type, NaoImprimir included, throws PrintServiceException.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.PrintService;
using PrintService.Dominio.Configuracao;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    public class ImpressoraCupomFactory : IImpressoraCupomFactory
    {
        public IDispositivoDeImpressao ObterPara(TipoImpressora tipoImpressora, string portaComunicacao)
        {
            switch (tipoImpressora)
            {
                case TipoImpressora.PrintServiceLayoutA4: return new DispositivoDeImpressaoPrintService(portaComunicacao);
                case TipoImpressora.WindowsLayoutA4: return new DispositivoDeImpressaoDireta(portaComunicacao);
                // These four types share one parameterless device, so the communication port plays
                // no part in building their layout.
                case TipoImpressora.Serial:
                case TipoImpressora.PrintServiceImpressaoTermica:
                case TipoImpressora.SerialNetFramework:
                case TipoImpressora.Rede:
                    return new DispositivoDeImpressaoSerial();
                case TipoImpressora.WindowsLayoutTermico:
                    return new DispositivoDeImpressaoWindowsTermica(portaComunicacao);
                case TipoImpressora.DLL: return new DispositivoDeImpressaoDLL();
                default:
                    throw new PrintServiceException(ErroBelririxCommonsFactory.TipoImpressoraNaoSuportada(tipoImpressora.ToString()));
            }
        }


        public IDispositivoDeImpressao ImpressaoConsole()
        {
            return new DispositivoDeImpressaoConsole();
        }

        public IDispositivoGeracaoPDF GeracaoPDF()
        {
            return new DispositivoDeGeracaoDePdf();
        }

    }
}
