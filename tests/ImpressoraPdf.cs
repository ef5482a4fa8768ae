using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Varejo.Testes
{
    /// <summary>
    /// The printer known to the system in the tests: the CUPS queue PDF (scripts/cups-setup.sh), for which cups-pdf
    /// writes each job as a PDF file in ~/PDF of the user printing. Compiled into each test project that prints to it.
    /// </summary>
    internal static class ImpressoraPdf
    {
        public static string[] Impressos()
        {
            var pasta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            return Directory.Exists(pasta) ? Directory.GetFiles(pasta, "*.pdf") : new string[0];
        }

        /// <summary>The text (pdftotext) of the jobs printed since the given list of them was taken.</summary>
        public static string TextoDosNovos(string[] anteriores)
        {
            return string.Concat(Impressos().Except(anteriores).Select(arquivo =>
            {
                var inicio = new ProcessStartInfo("pdftotext", $"-layout \"{arquivo}\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (var pdftotext = Process.Start(inicio))
                {
                    var texto = pdftotext.StandardOutput.ReadToEnd();
                    pdftotext.WaitForExit();
                    return texto;
                }
            }));
        }
    }
}
