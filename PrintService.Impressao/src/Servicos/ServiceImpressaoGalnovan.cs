/*
 * Runs one print pass for every company listed in the print manifest. It reads the manifest once,
 * and only a fully valid one lets anything run. For each entry, the Empresa value is passed to two
 * factories, one for the remote file listing and one for the file transferrer. Each listed file is
 * then downloaded, decoded, turned into an ObjetoImpressao, sent to the print manager and deleted.
 * All of this runs in order on the calling thread.
 */
using System.Reflection;
using System.Text;
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using log4net;
using Newtonsoft.Json;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.ObjetosDeValor;
using PrintService.Dominio.Servico;
using PrintService.Impressao.ObjetosDeValor;

namespace PrintService.Impressao.Servicos
{
    public class ServiceImpressaoGalnovan : IServiceImpressaoGalnovan, IServicoGenerico
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ILocalRemotoFactory localRemotoFactory;
        private readonly ITransferidorArquivoImpressaoFactory transferidorArquivoFactory;
        private readonly ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao;
        private readonly IGerenciadorImpressao gerenciadorImpressao;
        private readonly ILeitorManifesto leitorManifesto;

        public ServiceImpressaoGalnovan(ILocalRemotoFactory localRemotoFactory,
            ITransferidorArquivoImpressaoFactory transferidorArquivoFactory,
            ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao, IGerenciadorImpressao gerenciadorImpressao, ILeitorManifesto leitorManifesto)
        {
            this.localRemotoFactory = localRemotoFactory;
            this.transferidorArquivoFactory = transferidorArquivoFactory;
            this.transformadorObjetoParaTransmissao = transformadorObjetoParaTransmissao;
            this.gerenciadorImpressao = gerenciadorImpressao;
            this.leitorManifesto = leitorManifesto;
        }

        /// <summary>
        /// Processes remote print files only when the manifest loaded fully; each company's Empresa
        /// value names its remote directory.
        /// </summary>
        public void Executar()
        {
            var detalhesManifesto = leitorManifesto.Ler();

            // Incompleto and NaoCarregado both skip the whole pass without logging anything here;
            // the cause is kept only in Mensagem. An empty manifest array still counts as Valido,
            // but then the loop runs zero times.
            if (detalhesManifesto.StatusManifesto == StatusManifesto.Valido)
            {
                foreach (var manifesto in detalhesManifesto.Manifestos)
                {
                    // Valido already guarantees a non-empty Empresa. Passing the same string to
                    // both factories keeps the file listing and the transferrer pointed at one
                    // directory.
                    string diretorioImpressaoGalnovan = $"{manifesto.Empresa}";

                    var localRemoto = localRemotoFactory.ObterArtefatosImpressaoGalnovan(diretorioImpressaoGalnovan);
                    var transferidorArquivo = transferidorArquivoFactory.ObterTransferidorArquivoImpressaoGalnovan(diretorioImpressaoGalnovan);

                    // Nothing here catches exceptions. A failure for one company leaves Executar
                    // at once, and companies later in the manifest are not processed until the
                    // next run.
                    ProcessarArquivosRemotosDeImpressao(localRemoto, transferidorArquivo);
                }
            }
        }

        private void ProcessarArquivosRemotosDeImpressao(ILocalRemoto localRemoto,
            ITransferidorArquivo transferidorArquivo)
        {
            // The count is taken once before the loop, so files that arrive during processing wait
            // for the next run.
            if (localRemoto.TemArquivosDisponiveis)
            {
                var totalArquivosRemotos = localRemoto.Count;
                logger.DebugFormat("Total de arquivos Remotos: {0}", totalArquivosRemotos);

                for (int index = 0; index < totalArquivosRemotos; index++)
                {
                    // Files are read by position from 0 up to the count taken earlier, so Arquivos
                    // must hold at least that many entries.
                    var nomeArquivo = localRemoto.Arquivos[index];
                    var objetoImpressao = ObterObjetoImpressaoDoArquivo(nomeArquivo, transferidorArquivo);

                    logger.DebugFormat("Solicitando impressão do arquivo remoto: {0}", nomeArquivo);
                    // The remote file is deleted only after the print request returns; if reading,
                    // converting or requesting throws, the file stays in place and the remaining
                    // files are skipped for this run.
                    gerenciadorImpressao.Solicitar(objetoImpressao);
                    ExcluirArquivoRemoto(transferidorArquivo, nomeArquivo);
                    logger.DebugFormat("Solicitada impressão do arquivo remoto: {0}", nomeArquivo);
                }
            }
        }

        /// <summary>
        /// The file is deleted through the same transferrer that downloaded it, so the delete
        /// targets that company's directory.
        /// </summary>
        private void ExcluirArquivoRemoto(ITransferidorArquivo transferidorArquivo, string nomeArquivo)
        {
            transferidorArquivo.Excluir(nomeArquivo);
        }

        private ObjetoImpressao ObterObjetoImpressaoDoArquivo(string nomeArquivo,
            ITransferidorArquivo transferidorArquivo)
        {
            // The remote file bytes are decoded as UTF-8 text before the transformer turns them
            // back into an ObjetoImpressao.
            var conteudoEmByte = transferidorArquivo.Transferir(nomeArquivo);

            var objetoTransmissao = new ObjetoTransmissao
            {
                Conteudo = Encoding.UTF8.GetString(conteudoEmByte)
            };

            // The whole decoded file content goes to the debug log, so log size grows with the
            // size of the print files.
            logger.DebugFormat("CONTEÚDO: {0}", objetoTransmissao.Conteudo);

            // Only the decoded string is passed to the transformer. The ObjetoTransmissao above
            // just holds that text, and the generic argument sets the type the content is rebuilt
            // as.
            var objetoImpressao = transformadorObjetoParaTransmissao.TransformarAhPartirDoConteudoTransmitido<ObjetoImpressao>(objetoTransmissao.Conteudo);
            return objetoImpressao;
        }
    }
}
