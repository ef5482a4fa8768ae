/*
 * Prints a PDF by launching an external reader executable in silent print mode and waiting for it.
 * DefinicaoLeitorPDF pairs an executable name with a function that builds its command line. The
 * static table maps each LeitorPDF value to one of these definitions, and the instance field picks
 * the entry. The injected process wrapper is reused on every call, so its start settings are
 * rewritten before each launch. A reader still running after three minutes is killed, and a
 * failure to kill it is only logged. Printing to a chosen tray is not offered.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using Belririx.Core.Dominio.Servicos.Processos;
using PrintService.Dominio.Servico;

namespace PrintService.Impressao.Impressao
{
    public class EnviadorImpressao : IEnviadorImpressao
    {
        /// <summary>
        /// Immutable pair of executable file name and argument builder; the builder receives the
        /// document path first and the printer name second.
        /// </summary>
        private class DefinicaoLeitorPDF
        {
            public DefinicaoLeitorPDF(string nomeExecutavel, System.Func<string, string, string> formatadorParametrosLeitorPDF)
            {
                NomeExecutavel = nomeExecutavel;
                FormatadorParametrosLeitorPDF = formatadorParametrosLeitorPDF;
            }

            public string NomeExecutavel { get; private set; }
            public System.Func<string, string, string> FormatadorParametrosLeitorPDF { get; private set; }
        }

        private const string PastaLeitoresPdf = "LeitorPdf";
        private readonly IProcessWrapper processWrapper;
        private readonly LeitorPDF leitorPDF;

        /// <summary>
        /// Foxit gets the document before the printer, e.g. path C:\a.pdf and printer HP give  -t
        /// "C:\a.pdf" "HP".
        /// </summary>
        static readonly DefinicaoLeitorPDF FoxItReader = new DefinicaoLeitorPDF("FoxitReader.exe", (caminhoDocumento, nomeImpressora) => string.Format(@" -t ""{0}"" ""{1}""", caminhoDocumento, nomeImpressora));
        /// <summary>
        /// SumatraPDF reverses the order and puts the printer first, e.g.  -print-to "HP"
        /// "C:\a.pdf".
        /// </summary>
        static readonly DefinicaoLeitorPDF SumatraPDF = new DefinicaoLeitorPDF("SumatraPDF.exe", (caminhoDocumento, nomeImpressora) => string.Format(@" -print-to ""{0}"" ""{1}""", nomeImpressora, caminhoDocumento));

        /// <summary>
        /// Lookup by enum value; a LeitorPDF value with no entry throws KeyNotFoundException in
        /// EnviarImpressao.
        /// </summary>
        static readonly Dictionary<LeitorPDF, DefinicaoLeitorPDF> LeitoresSuportados = new Dictionary<LeitorPDF, DefinicaoLeitorPDF>
        {
            { LeitorPDF.FoxItReader, FoxItReader},
            { LeitorPDF.SumatraPDF, SumatraPDF}
        };

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EnviadorImpressao(IProcessWrapper processWrapper, LeitorPDF leitorPDF)
        {
            this.processWrapper = processWrapper;
            this.leitorPDF = leitorPDF;
        }

        public void EnviarImpressao(string caminhoDocumento, string nomeImpressora)
        {
            // The executable is looked up in the LeitorPdf folder under the application's base
            // directory, e.g. <base>\LeitorPdf\SumatraPDF.exe.
            var executavelDoLeitorDePDF = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, PastaLeitoresPdf, LeitoresSuportados[leitorPDF].NomeExecutavel);

            // Refresh is called on the reused wrapper before it is reconfigured and started again.
            processWrapper.Refresh();
            processWrapper.StartInfo.Arguments = LeitoresSuportados[leitorPDF].FormatadorParametrosLeitorPDF(caminhoDocumento, nomeImpressora); 
            processWrapper.StartInfo.CreateNoWindow = true;
            processWrapper.StartInfo.ErrorDialog = false;
            processWrapper.StartInfo.FileName = executavelDoLeitorDePDF;
            // UseShellExecute false starts the executable directly, which CreateNoWindow needs in
            // order to take effect.
            processWrapper.StartInfo.UseShellExecute = false;
            processWrapper.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processWrapper.Start();
            // 3 * 60 * 1000 = 180000 ms, three minutes; the call returns earlier if the reader
            // exits.
            processWrapper.WaitForExit(3 * 60 * 1000);

            // A reader that finished within the timeout is left alone, and its exit code is not
            // checked.
            if (!processWrapper.HasExited)
            {
                try
                {
                    logger.WarnFormat("Encerrando o {0} Documento {1} para a Impressora {2}", LeitoresSuportados[leitorPDF].NomeExecutavel, caminhoDocumento, nomeImpressora);

                    // Força o processo do leitor de PDF a ser finalizado.
                    processWrapper.Kill();
                }
                catch (System.Exception e)
                {
                    // A failure to kill is logged and not rethrown, so the call still returns
                    // normally.
                    logger.ErrorFormat("Tentando finalizar o processo do {0}. {1}", LeitoresSuportados[leitorPDF].NomeExecutavel, e);
                }
            }
        }

        /// <summary>
        /// Always throws because this sender cannot choose a tray; tray printing is done by the
        /// network sender.
        /// </summary>
        public void EnviarImpressaoParaBandeja(string caminhoDocumento, string nomeImpressora, string bandeja)
        {
            var msg = "A configuração/integração para impressão atual deseja imprimir em a bandeja {0}, porém este tipo de impressão não tem suporte a bandejas";
            throw new System.NotSupportedException(string.Format(msg, bandeja));
        }
    }
}
