/*
 * Prints a PDF in three steps: it saves the bytes into the TEMP folder under NomeDocumento, sends
 * the file to the printer that IDestinadoresImpressao resolves from the current configuration,
 * then deletes the file. The sender comes from the factory on each call, and a tray is used only
 * when the destination names one. Every failure along the way is wrapped in an IOException that
 * carries the file name. The name is empty if the failure happened before the file was saved.
 */
namespace PrintService.Impressao.EmissaoPdf
{
    using System;
    using System.IO;
    using System.Reflection;

    using log4net;

    using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
    using Belririx.Core._4._0.Extensions;
    using PrintService.Dominio.Entidades;
    using PrintService.Dominio.Servico;
    using PrintService.Impressao.Factory;
    using PrintService.Impressao.Impressao;

    public class EmissorPdfImpressora : IEmissorPdfImpressora
    {
        private readonly IEnviadorImpressaoFactory enviadorImpressaoFactory;
        private readonly IConfiguracoesPrintServiceFactory configuracoesFactory;
        private readonly ISalvadorArquivo salvadorArquivo;
        private readonly IDestinadoresImpressao destinadoresImpressao;

        /// <summary>
        /// The logger is static and shared by all instances; only deletion errors go through it.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EmissorPdfImpressora(IEnviadorImpressaoFactory enviadorImpressaoFactory, IConfiguracoesPrintServiceFactory configuracoesFactory, ISalvadorArquivo salvadorArquivo, IDestinadoresImpressao destinadoresImpressao)
        {
            this.enviadorImpressaoFactory = enviadorImpressaoFactory;
            this.configuracoesFactory = configuracoesFactory;
            this.salvadorArquivo = salvadorArquivo;
            this.destinadoresImpressao = destinadoresImpressao;
        }

        public void EmitirPdf(byte[] pdf, ObjetoImpressao objetoImpressao)
        {
            // It starts empty so the catch message can still be built when CriarPdf fails.
            var nomeArquivo = string.Empty;

            try
            {
                // The path kept is the one that Salvar returns, and that path is the one printed
                // and later deleted.
                nomeArquivo = this.CriarPdf(pdf, objetoImpressao);

                var enviadorImpressao = this.enviadorImpressaoFactory.Criar(this.configuracoesFactory);

                var destinoImpressao = this.destinadoresImpressao.BuscarNomeImpressoraDestino(objetoImpressao, configuracoesFactory.ConfiguracoesPrintService);
                
                // When HasValue is true, the job goes to the named tray; otherwise it is sent with
                // the printer name alone.
                if(destinoImpressao.Bandeja.HasValue())
                {
                    enviadorImpressao.EnviarImpressaoParaBandeja(nomeArquivo, destinoImpressao.NomeImpressora, destinoImpressao.Bandeja);
                }
                else
                {
                    enviadorImpressao.EnviarImpressao(nomeArquivo, destinoImpressao.NomeImpressora);
                }
                              
                // This step sits inside the try after sending, so it is reached only when the send
                // succeeds; if sending throws, the saved file stays in TEMP.
                this.ExcluirArquivo(nomeArquivo);
            }
            catch (Exception exception)
            {
                throw new IOException($"Não foi possível enviar o arquivo {nomeArquivo} para impressão.", exception);
            }
        }

        /// <summary>
        /// Deletion errors are logged and swallowed, so a document that already printed is not
        /// reported as a failed print.
        /// </summary>
        private void ExcluirArquivo(string caminhoPdf)
        {
            try
            {
                if (File.Exists(caminhoPdf))
                    File.Delete(caminhoPdf);
            }
            catch (Exception e)
            {
                logger.ErrorFormat("Erro ao excluir o arquivo temporário de impressão {0}. {1}", caminhoPdf, e);
            }
        }

        /// <summary>
        /// A null or empty NomeDocumento is rejected before any path is built. All errors here
        /// become an IOException, and EmitirPdf then wraps that IOException once more.
        /// </summary>
        private string CriarPdf(byte[] pdf, ObjetoImpressao objetoImpressao)
        {
            var caminhoPdf = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(objetoImpressao.NomeDocumento))
                    throw new InvalidOperationException("O nome do documento não pode ser vazio.");

                caminhoPdf = GerarCaminhoPdf(objetoImpressao.NomeDocumento);

                caminhoPdf = this.salvadorArquivo.Salvar(caminhoPdf, pdf);
                return caminhoPdf;
            }
            catch (Exception exception)
            {
                throw new IOException($"Não foi possível salvar o arquivo na pasta {caminhoPdf}.", exception);
            }
        }

        /// <summary>
        /// Builds the temporary path from the TEMP environment variable and throws
        /// DirectoryNotFoundException when that variable is absent. The containment check mirrors
        /// the one in EmissorPdfEmDisco: with TEMP "C:\Temp", the name "..\a.pdf" resolves to
        /// "C:\a.pdf" and is rejected, while "a.pdf" yields "C:\Temp\a.pdf".
        /// </summary>
        private static string GerarCaminhoPdf(string nomeDocumento)
        {
            var pastaTemp = Environment.GetEnvironmentVariable("TEMP");

            if (pastaTemp == null)
                throw new DirectoryNotFoundException("Não foi possível acessar o diretório temporário do computador.");

            var caminho = Path.Combine(pastaTemp, nomeDocumento);
            var pastaCompleta = Path.GetFullPath(string.IsNullOrEmpty(pastaTemp) ? "." : pastaTemp)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            if (!Path.GetFullPath(caminho).StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("O nome do documento aponta para fora do diretório temporário.");

            return caminho;
        }
    }
}
