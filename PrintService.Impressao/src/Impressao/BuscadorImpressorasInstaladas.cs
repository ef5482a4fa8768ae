/*
 * Reads the printers known to System.Drawing: the names of all installed printers and which of
 * them is the default.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace PrintService.Impressao.Impressao
{
    public class BuscadorImpressorasInstaladas
    {
        public IList<string> BuscarImpressoras()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        public string BuscarImpressoraPadrao()
        {
            // One PrinterSettings is reused, and setting PrinterName before reading
            // IsDefaultPrinter tests each installed name in turn.
            var settings = new PrinterSettings();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                {
                    return printer;
                }
            }
            // Returns an empty string, not null, when no printers are installed or none is the
            // default.
            return string.Empty;
        }
    }
}
