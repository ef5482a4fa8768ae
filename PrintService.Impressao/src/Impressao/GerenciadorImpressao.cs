/*
 * Print requests come in through Solicitar, which only adds them to an in-memory queue, and a task
 * started by the constructor drains that queue in Executar. Executar sends each entity to a
 * handler by its type: GDI documents go to the GDI emitter, print objects become a PDF that is
 * printed and/or saved to disk, and thermal and DLL documents go to the thermal communicator. The
 * queue is the only state shared between the producer and the consumer, and the cancellation token
 * of PrintService.UniqueInstance is the only way the consumer is stopped. Each handler catches and
 * logs its own errors, so one failed document does not stop the rest.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Extensions;
using log4net;
using PrintService.Dominio.Servico;
using PrintService.Impressao.Emissor;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.ObjetosDeValor;
using PrintService.Dominio.Factory;

namespace PrintService.Impressao.Impressao
{
    /// <summary>
    /// Keeps a single background consumer of an in-memory queue, so documents print one at a time
    /// in arrival order. Pending items are lost if the process stops.
    /// </summary>
    public class GerenciadorImpressao : IGerenciadorImpressao
    {
        /// <summary>
        /// The collection is thread-safe, so Solicitar can add from any thread while the single
        /// consumer in Executar takes items.
        /// </summary>
        private readonly BlockingCollection<EntidadeImpressao> filaParaImpressao;
        private readonly IEmissorPdfImpressora emissorPdfImpressora;
        private readonly IEmissorPdfEmDisco emissorPdfEmDisco;
        private readonly IConfiguracoesPrintServiceFactory configuracoesFactory;
        private readonly IDestinadoresImpressao destinadoresImpressao;
        private readonly IEmissorGDIImpressora emissorGdiImpressora;
        /// <summary>
        /// This one communicator serves both thermal and DLL documents.
        /// </summary>
        private readonly IComunicadorImpressora comunicadorImpressoraTermica;
        private readonly IGeradorPdf geradorPdf;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each new instance creates its own queue and starts its own consumer task, so building
        /// two managers gives two independent queues.
        /// </summary>
        public GerenciadorImpressao(IGeradorPdf geradorPdf, IEmissorPdfImpressora emissorPdfImpressora, IEmissorPdfEmDisco emissorPdfEmDisco, IConfiguracoesPrintServiceFactory configuracoesFactory, IDestinadoresImpressao destinadoresImpressao, IEmissorGDIImpressora emissorGdiImpressora, IComunicadorImpressora comunicadorImpressoraTermica)
        {
            this.geradorPdf = geradorPdf;
            this.emissorPdfImpressora = emissorPdfImpressora;
            this.emissorPdfEmDisco = emissorPdfEmDisco;
            this.configuracoesFactory = configuracoesFactory;
            this.destinadoresImpressao = destinadoresImpressao;
            this.emissorGdiImpressora = emissorGdiImpressora;
            this.comunicadorImpressoraTermica = comunicadorImpressoraTermica;
            // BlockingCollection with no bound, so Solicitar never waits for space.
            filaParaImpressao = new BlockingCollection<EntidadeImpressao>();

            // The token is read once and passed to StartNew as well as to Take. If it is already
            // cancelled at this point, the task is cancelled without running Executar.
            var cancellationToken = PrintService.UniqueInstance.CancellationToken;
            // The consumer task starts in the constructor and is registered with UniqueInstance so
            // shutdown can cancel it and wait for it.
            PrintService.UniqueInstance.AdicionarTarefaEmExecucao(Task.Factory.StartNew(Executar, cancellationToken));

            logger.Info("Gerenciador de impressão iniciado");
        }

        /// <summary>
        /// A snapshot only. The consumer may take an item right after this is read.
        /// </summary>
        public int DocumentosAguardandoImpressao
        {
            get
            {
                return filaParaImpressao.Count;
            }
        }

        /// <summary>
        /// A success response means only that the request was queued, not that it printed. Printing
        /// errors surface only in the log.
        /// </summary>
        public RespostaSolicitacaoImpressao Solicitar(EntidadeImpressao entidadeImpressao)
        {
            try
            {
                logger.DebugFormat("Recebida solicitação de impressão. {0}.", entidadeImpressao);
                // Any exception from Add is caught below and turned into a failure response rather
                // than thrown to the caller.
                filaParaImpressao.Add(entidadeImpressao);
                LogarQuantidadeDocumentosNaFila();
                return RespostaSolicitacaoImpressaoFactory.RespostasImpressaoSucesso(entidadeImpressao);
            }
            catch (Exception e)
            {
                var msg = string.Format("Erro ao solicitar impressão: {0}; Excessão: {1}", entidadeImpressao, e.Message);
                logger.Error(msg);
                return RespostaSolicitacaoImpressaoFactory.RespostasImpressaoFalha(entidadeImpressao, msg);
            }
        }

        /// <summary>
        /// Runs on the background task for the life of the service. It returns only when
        /// cancellation interrupts Take or when a null item is taken.
        /// </summary>
        private void Executar()
        {
            try
            {
                // A null entity added through Solicitar ends the while loop, and with it the
                // consumer, since the loop condition tests for null.
                EntidadeImpressao entidadeImpressao;
                // Take blocks until an item arrives. Cancelling the token throws
                // OperationCanceledException, and that ends the loop below.
                while ((entidadeImpressao = filaParaImpressao.Take(PrintService.UniqueInstance.CancellationToken)) != null)
                {
                    // This inner catch handles whatever escapes the handlers or the type checks
                    // for one item, so the loop moves on to the next item.
                    try
                    {
                        // An item taken just as cancellation begins is dropped without printing.
                        if (!PrintService.UniqueInstance.CancellationToken.IsCancellationRequested)
                        {
                            // Each type is checked separately and none of them exclusively, so an
                            // entity matching several types would go to each handler.
                            if (entidadeImpressao.TipoObjetoFilaImpressao(typeof(DocumentoImpressaoGDI)))
                                ImprimirDocumentoGdi(entidadeImpressao);

                            if( entidadeImpressao.TipoObjetoFilaImpressao(typeof(ObjetoImpressao)) )
                                ImprimirObjetoImpressao(entidadeImpressao);

                            if (entidadeImpressao.TipoObjetoFilaImpressao(typeof(DocumentoImpressaoTermica)))
                                ImprimirDocumentoImpressaoTermica(entidadeImpressao);

                            if (entidadeImpressao.TipoObjetoFilaImpressao(typeof(DocumentoImpressaoDLL)))
                                ImprimirDocumentoDLL(entidadeImpressao);
                        }
                    }
                    catch (Exception e)
                    {
                        logger.ErrorFormat("Erro no gerenciamento da fila de impressão. Mensagem de erro: {0}", e);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Items still in the queue at this point are never printed.
                logger.Debug("Encerrada a tarefa de impressão");
            }
        }

        /// <summary>
        /// Passes the document to the GDI emitter. Any failure is logged with the document's ID and
        /// is not rethrown.
        /// </summary>
        private void ImprimirDocumentoGdi(EntidadeImpressao entidadeImpressao)
        {
            DocumentoImpressaoGDI documentoImpressaoGdi = null;
            try
            {
                // The as cast gives null rather than throwing when the entity is not a GDI
                // document.
                documentoImpressaoGdi = entidadeImpressao as DocumentoImpressaoGDI;
                emissorGdiImpressora.Emitir(documentoImpressaoGdi);
            }
            catch (Exception e)
            {
                // The null-conditional keeps the log call working even when the cast gave null.
                var id = documentoImpressaoGdi?.Identificacao;
                logger.ErrorFormat("Erro ao imprimir documento GDI. ID: {0}. Mensagem de erro: {1}", id, e);
            }
        }

        /// <summary>
        /// Generates the PDF once, then prints it, saves it or both, according to TipoOperacao.
        /// </summary>
        private void ImprimirObjetoImpressao(EntidadeImpressao entidadeImpressao)
        {
            ObjetoImpressao objetoImpressao = null;
            try
            {
                objetoImpressao = entidadeImpressao as ObjetoImpressao;
                // The PDF is generated once and reused for both printing and saving.
                var arquivoBytes = geradorPdf.GerarArquivo(objetoImpressao);
                switch (objetoImpressao.TipoOperacao)
                {
                    case TipoOperacao.Imprimir:
                        Imprimir(objetoImpressao, arquivoBytes);
                        break;
                    case TipoOperacao.Salvar:
                        SalvarEmDisco(objetoImpressao, arquivoBytes);
                        break;
                    // Printing comes first. If printing throws, the save to disk is skipped.
                    case TipoOperacao.ImprimirESalvar:
                        Imprimir(objetoImpressao,arquivoBytes);
                        SalvarEmDisco(objetoImpressao, arquivoBytes);
                        break;
                    // An unknown operation only logs an error, and the PDF already generated is
                    // discarded.
                    default:
                        logger.ErrorFormat("Tipo Operação '{0}' não suportado.", objetoImpressao.TipoOperacao);
                        break;
                }
            }
            catch (Exception e)
            {
                var msg = "Erro ao {0} o objeto de impressão de ID {1} com {2} cópias. Mensagem de erro: {3}";
                // Each argument falls back to an empty string, so the message can still be
                // formatted when the cast gave null.
                logger.ErrorFormat(msg, objetoImpressao?.TipoOperacao.ToString() ?? "", objetoImpressao?.Identificacao ?? "", objetoImpressao?.NumeroCopias.ToString() ?? "", e);
            }
        }

        private void ImprimirDocumentoImpressaoTermica(EntidadeImpressao entidadeImpressao)
        {
            DocumentoImpressaoTermica documentoImpressaoTermica = null;
            try
            {
                documentoImpressaoTermica = entidadeImpressao as DocumentoImpressaoTermica;
                // The printer name comes from the current service configuration, not from the
                // document itself.
                comunicadorImpressoraTermica.Enviar(documentoImpressaoTermica, configuracoesFactory.ConfiguracoesPrintService.NomeImpressora);
            }
            catch (Exception e)
            {
                var id = documentoImpressaoTermica?.Identificacao;
                logger.ErrorFormat("Erro ao imprimir documento de impressão térmica. ID: {0}. Mensagem de erro: {1}", id, e);
            }
        }

        /// <summary>
        /// Same flow as the thermal handler, but with a separate log message so DLL failures can be
        /// told apart.
        /// </summary>
        private void ImprimirDocumentoDLL(EntidadeImpressao entidadeImpressao)
        {
            DocumentoImpressaoDLL documentoImpressaoDLL = null;
            try
            {
                documentoImpressaoDLL = entidadeImpressao as DocumentoImpressaoDLL;
                // DLL documents share the thermal communicator and the configured printer name.
                comunicadorImpressoraTermica.Enviar(documentoImpressaoDLL, configuracoesFactory.ConfiguracoesPrintService.NomeImpressora);
            }
            catch (Exception e)
            {
                var id = documentoImpressaoDLL?.Identificacao;
                logger.ErrorFormat("Erro ao imprimir documento de impressão térmica via dll. ID: {0}. Mensagem de erro: {1}", id, e);
            }
        }

        /// <summary>
        /// The target printer is chosen by the PDF emitter from the object. The name looked up here
        /// through destinadoresImpressao is used only for logging.
        /// </summary>
        private void Imprimir(ObjetoImpressao objetoImpressao, Belririx.Core.Dominio.Servicos.ManipulacaoArquivos.Arquivo arquivoBytes)
        {
            // The destination lookup runs here and again after the loop, just to fill in the log
            // messages.
            logger.DebugFormat("Enviando para a impressora {0} o documento ID {1} com {2} cópias", destinadoresImpressao.BuscarNomeImpressoraDestino(objetoImpressao, configuracoesFactory.ConfiguracoesPrintService), objetoImpressao.Identificacao, objetoImpressao.NumeroCopias);
            // Copies are made by sending the same PDF N times. Zero or a negative count sends
            // nothing.
            for (int i = 0; i < objetoImpressao.NumeroCopias; i++)
            {
                // The byte array is rebuilt for each copy.
                emissorPdfImpressora.EmitirPdf(arquivoBytes.Conteudo.ToByteArray(), objetoImpressao);
            }
            // Reached only when every copy was emitted without throwing. A failure on any copy
            // skips this line and goes to the caller's catch.
            logger.DebugFormat("Impressão de ID {0} enviada para a impressora {1} -'{2}'- com {3} cópias.", objetoImpressao.Identificacao, destinadoresImpressao.BuscarNomeImpressoraDestino(objetoImpressao, configuracoesFactory.ConfiguracoesPrintService), configuracoesFactory.ConfiguracoesPrintService.ModoDeComunicacaoComImpressora.ObterValorString(), objetoImpressao.NumeroCopias);
        }

        /// <summary>
        /// Saves the PDF to disk once. NumeroCopias does not affect the save.
        /// </summary>
        private void SalvarEmDisco(ObjetoImpressao objetoImpressao, Belririx.Core.Dominio.Servicos.ManipulacaoArquivos.Arquivo arquivoBytes)
        {
            emissorPdfEmDisco.EmitirPdf(arquivoBytes.Conteudo.ToByteArray(), objetoImpressao);
            // The destination folder is looked up here only for the log. The emitter decides where
            // the file is written.
            logger.DebugFormat("Impressão de ID {0} salvo na pasta {1}.", objetoImpressao.Identificacao, destinadoresImpressao.BuscarPastaDestino(objetoImpressao, configuracoesFactory.ConfiguracoesPrintService));
        }

        private void LogarQuantidadeDocumentosNaFila()
        {
            // Count is read after the Add, so the consumer may already have taken the new item and
            // the logged number can be lower.
            logger.DebugFormat("Quantidade de impressões na fila: {0}", filaParaImpressao.Count);
        }
    }
}
