/*
 * Printer name and optional tray resolved by DestinadoresImpressao.
 */
namespace PrintService.Impressao.Impressao
{
    public class DestinoImpressao
    {
        public string NomeImpressora { get; set; }

        public string Bandeja { get; set; }
    }
}
