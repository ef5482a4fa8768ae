/*
 * Writes a PDF into the destination folder that IDestinadoresImpressao picks for the print object
 * and the current configuration. The file is named after NomeDocumento. Before saving, it checks
 * that the resulting path stays inside that folder. Any failure, including that check, is logged
 * with the full exception and rethrown to the caller.
 */
namespace PrintService.Impressao.EmissaoPdf
{
    using System;
    using System.Reflection;
    using System.IO;

    using log4net;
    using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

    using PrintService.Dominio.Entidades;
    using PrintService.Dominio.Servico;
    using PrintService.Impressao.Impressao;

    public class EmissorPdfEmDisco : IEmissorPdfEmDisco
    {
        private readonly ISalvadorArquivo salvadorArquivo;
        private readonly IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory;
        private readonly IDestinadoresImpressao destinadoresImpressao;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EmissorPdfEmDisco(
            ISalvadorArquivo salvadorArquivo,
            IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory,
            IDestinadoresImpressao destinadoresImpressao)
        {
            this.salvadorArquivo = salvadorArquivo;
            this.configuracoesPrintServiceFactory = configuracoesPrintServiceFactory;
            this.destinadoresImpressao = destinadoresImpressao;
        }

        public void EmitirPdf(byte[] pdf, ObjetoImpressao objetoImpressao)
        {
            try
            {
                this.logger.DebugFormat("Salvando em disco o documento de ID {0}", objetoImpressao.Identificacao);

                // Configuration is read from the factory on each call, so the folder follows the
                // configuration in effect at emission time.
                var nomeArquivoDestino = CombinarDentroDaPasta(this.destinadoresImpressao.BuscarPastaDestino(objetoImpressao, this.configuracoesPrintServiceFactory.ConfiguracoesPrintService), objetoImpressao.NomeDocumento);

                this.logger.DebugFormat("O nome do arquivo de documento de ID {0} será {1}", objetoImpressao.Identificacao, nomeArquivoDestino);

                this.salvadorArquivo.Salvar(nomeArquivoDestino, pdf);
            }
            catch (Exception e)
            {
                this.logger.ErrorFormat("Não foi possível salvar o arquivo na pasta de destino; Exceção: {0}", e);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Rejects names that leave the folder: with pasta "C:\Saida" and name "..\x.pdf" the full
        /// path is "C:\x.pdf", which lacks the prefix "C:\Saida\", so this throws. An absolute name
        /// makes Path.Combine drop the folder and fails the same way. The appended separator stops
        /// "C:\SaidaB\x.pdf" from matching "C:\Saida". An empty folder is checked against the
        /// current directory, and the comparison ignores case.
        /// </summary>
        private static string CombinarDentroDaPasta(string pasta, string nomeArquivo)
        {
            var caminho = Path.Combine(pasta, nomeArquivo);
            var pastaCompleta = Path.GetFullPath(string.IsNullOrEmpty(pasta) ? "." : pasta)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            if (!Path.GetFullPath(caminho).StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("O nome do documento aponta para fora da pasta de destino.");

            return caminho;
        }
    }
}
