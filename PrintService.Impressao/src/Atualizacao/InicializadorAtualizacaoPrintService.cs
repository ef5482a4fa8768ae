/*
 * Unpacks an update package that arrives as bytes into an "Atualizacao" folder under the system
 * temp path. It then starts Belririx.Atualizador.exe from the running service's own base
 * directory. The updater gets four arguments in this order: the service name, the unpacked
 * "PrintService" folder, the service's folder and a fixed "4". Success is reported once
 * IniciarProcesso returns. Any exception is logged and turned into a failed RetornoAtualizacao
 * instead of being thrown.
 */
namespace PrintService.Impressao.Atualizacao
{
    using System;
    using System.IO;
    using System.Reflection;

    using log4net;

    using Belririx.Compactacao.Interfaces;
    using Belririx.Core.Windows;

    using PrintService.Dominio.ObjetosDeValor;
    using PrintService.Dominio.Servico;

    public class InicializadorAtualizacaoPrintService : IInicializadorAtualizacaoPrintService
    {
        private readonly ICompactadorDescompactadorArquivos compactadorDescompactadorFolder;
        private readonly IBuscadorInformacoesServico buscadorInformacoesServico;
        private readonly IProcessRunner processRunner;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public InicializadorAtualizacaoPrintService(ICompactadorDescompactadorArquivos compactadorDescompactadorFolder, 
                                                    IBuscadorInformacoesServico buscadorInformacoesServico,
                                                    IProcessRunner processRunner)
        {
            this.compactadorDescompactadorFolder = compactadorDescompactadorFolder;
            this.buscadorInformacoesServico = buscadorInformacoesServico;
            this.processRunner = processRunner;
        }

        public RetornoAtualizacao TransferirPacoteDeAtualizacao(byte[] atualizacao)
        {
            try
            {
                this.logger.Info("Recebendo pacote de atualização");

                // The folder name is fixed, so every package is unpacked into the same temp
                // location.
                var caminhoTempTemp = Path.Combine(Path.GetTempPath(), "Atualizacao");

                this.compactadorDescompactadorFolder.DescompactarPasta(atualizacao, caminhoTempTemp);

                // The unpacked package is expected to hold a "PrintService" folder at its root;
                // the backslash in the literal ties this path to Windows separators.
                var caminhoAtualizacao = $@"{caminhoTempTemp}\PrintService";
                var caminhoPastaProcessoExecutavel = AppDomain.CurrentDomain.BaseDirectory;
                var caminhoProcessoExecutavel = Path.Combine(caminhoPastaProcessoExecutavel, "Belririx.Atualizador.exe");

                // BaseDirectory normally ends with a separator, and it is stripped here, so
                // "C:\Servico\" is passed on as "C:\Servico".
                var caminhoPastaArquivosPrintService = caminhoPastaProcessoExecutavel.TrimEnd('\\');
                var nomeServico = buscadorInformacoesServico.NomeServico;

                this.logger.InfoFormat("Serviço {0} Pasta de atualização {1}; Pasta destino {2}", nomeServico, caminhoAtualizacao, caminhoPastaArquivosPrintService);

                // The updater reads these arguments by position, so their order must not change.
                this.processRunner.IniciarProcesso(caminhoProcessoExecutavel, new[] { nomeServico, caminhoAtualizacao, caminhoPastaArquivosPrintService, "4" });

                return new RetornoAtualizacao(true, "Pacote de atualização recebido com sucesso");

            }
            catch (Exception exception)
            {
                // Errors from unpacking or starting the updater are not rethrown; the caller sees
                // false along with the exception message.
                this.logger.ErrorFormat("Erro ao atualizar Print Service; {0}", exception.Message);
                return new RetornoAtualizacao(false, $"Erro ao transferir pacote de atualização. {exception.Message}");
            }
        }
    }
}
