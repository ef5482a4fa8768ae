/*
 * Two Print Service exceptions built from Belririx Commons errors. One covers a document lacking a
 * printer name (30012, carrying the document identifier). The other covers a serial printer with
 * no communication port (30014, no arguments).
 */
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Exceptions.BelririxCommons.PrintService
{
    public class PrintServiceNomeImpressoraNaoInformadaException : BelririxCommonsBaseException
    {
        public PrintServiceNomeImpressoraNaoInformadaException(string identificacaoDocumentoSendoImpresso)
            : base(ErroBelririxCommonsFactory.PrintServiceNomeImpressoraNaoInformada(identificacaoDocumentoSendoImpresso))
        {
        }
    }

    public class PrintServicePortaImpressoraSerialException : BelririxCommonsBaseException
    {
        public PrintServicePortaImpressoraSerialException()
            : base(ErroBelririxCommonsFactory.PrintServicePortaImpressoraSerial())
        {
        }
    }


}
