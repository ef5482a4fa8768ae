/*
 * Communicator for the NaoImprimir type: Enviar accepts any document and destination and returns
 * without sending anything, so printing is skipped silently.
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using Belririx.Core.Exceptions.PrintService;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Interfaces;

namespace PrintService.ImpressaoGDI.Comunicador
{
    public class ComunicadorImpressoraNaoImprimir : IComunicadorImpressora
    {
        public void Enviar(EntidadeImpressao entidadeImpressao, string destinoImpressao)
        {            
        }
    }
}
