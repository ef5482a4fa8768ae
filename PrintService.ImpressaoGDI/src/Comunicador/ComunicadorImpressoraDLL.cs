/*
 * Prints a DLL document by driving a manufacturer protocol object through a fixed sequence: it
 * loads the library, runs the initial configuration calls, turns each content line into one
 * protocol command, and finally closes the port. Every protocol call returns a RespostaComando
 * that ValidarErroSistema checks, turning an error response into a BelririxException that carries
 * the system error. The port is closed in a finally block, so closing is attempted whether the
 * commands succeed or throw, and a failed close raises through the same check.
 */
using System;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Impressora;
using PrintService.Dominio.Interfaces;
using log4net;
using System.Reflection;

namespace PrintService.ImpressaoGDI.Comunicador
{
    public class ComunicadorImpressoraDLL : IComunicadorImpressora
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Value passed to ConfigurarTamanhoExtrato during the initial configuration.
        /// </summary>
        private const int TAMANHO_EXTRATO = 50;
        /// <summary>
        /// Manufacturer-specific protocol supplied by the factory; all printer I/O in this class
        /// goes through it.
        /// </summary>
        private readonly IProtocoloImpressora protocolo;

        public ComunicadorImpressoraDLL(IProtocoloImpressora protocolo)
        {
            this.protocolo = protocolo;
        }

        /// <summary>
        /// The library is loaded before any configuration because every later protocol call depends
        /// on it; destinoImpressao reaches IniciarPorta unchanged.
        /// </summary>
        public void Enviar(EntidadeImpressao entidadeImpressao, string destinoImpressao)
        {
            // The entity is expected to be a DocumentoImpressaoDLL, whose LinhasConteudo drive the
            // command loop.
            var documentoImpressao = entidadeImpressao as DocumentoImpressaoDLL;

            logger.Debug("Iniciando processo de comunicação - Impressão DLL");
            protocolo.CarregarDLL();

            IniciarComunicacaoComImpressora(destinoImpressao, documentoImpressao);
        }

        /// <summary>
        /// Runs setup and then the content lines in document order; any exception is logged and
        /// rethrown with a bare throw, which keeps the original stack trace.
        /// </summary>
        private void IniciarComunicacaoComImpressora(string destinoImpressao, DocumentoImpressaoDLL documentoImpressao)
        {
            try
            {
                ExecutarConfiguracoesIniciaisImpressora(destinoImpressao);
                foreach (var informacaoImpressao in documentoImpressao.LinhasConteudo)
                {
                    ExecutarComando(informacaoImpressao);
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro na comunicação com a impressora atráves da dll. Detalhes {0}", ex);
                throw;
            }
            finally
            {
                logger.Debug("Finalizando impressão- Impressão DLL");
                // Closing runs even after a failure; if FecharPorta reports an error while another
                // exception is propagating, the exception thrown here replaces it for the caller,
                // though the first one has already been logged.
                var resposta = protocolo.FecharPorta();
                ValidarErroSistema(resposta);
            }
        }

        /// <summary>
        /// The first error response stops the sequence through ValidarErroSistema. The model is
        /// configured before the port is opened, and the buffer is cleared and the printer reset
        /// before font, line spacing, barcode and code page are set.
        /// </summary>
        private void ExecutarConfiguracoesIniciaisImpressora(string destinoImpressao)
        {
            logger.Debug("Configurações iniciais - Impressão DLL");
            var resposta = protocolo.ConfigurarModeloImpressora();
            ValidarErroSistema(resposta);

            resposta = protocolo.IniciarPorta(destinoImpressao);
            ValidarErroSistema(resposta);

            resposta = protocolo.ConfigurarTamanhoExtrato(TAMANHO_EXTRATO);
            ValidarErroSistema(resposta);

            resposta = protocolo.DefinirTipoDeProtocolo();
            ValidarErroSistema(resposta);

            resposta = protocolo.LimparBuffer();
            ValidarErroSistema(resposta);

            resposta = protocolo.ResetarImpressora();
            ValidarErroSistema(resposta);

            resposta = protocolo.DefinirTamanhoFonte();
            ValidarErroSistema(resposta);

            resposta = protocolo.DefinirEspacamentoEntreLinhas();
            ValidarErroSistema(resposta);

            resposta = protocolo.ConfigurarCodigoDeBarras();
            ValidarErroSistema(resposta);

            resposta = protocolo.DefinirCodePage();
            ValidarErroSistema(resposta);
        }

        /// <summary>
        /// Maps one content line's Acao to the matching protocol call, passing only the fields that
        /// action uses: Conteudo, EstiloFlags, TamanhoQrCode or Bitmap.
        /// </summary>
        private void ExecutarComando(InformacaoImpressaoDLL informacaoImpressao)
        {
            logger.Debug(string.Format("Executando comando {0} - {1}", informacaoImpressao.Acao, informacaoImpressao));

            RespostaComando resposta = null;
            switch (informacaoImpressao.Acao)
            {
                case Acao.EscreverTexto:
                    resposta = protocolo.EscreverTexto(informacaoImpressao.Conteudo, informacaoImpressao.EstiloFlags);
                    break;
                case Acao.CortarPapel:
                    resposta = protocolo.CortarPapel();
                    break;
                case Acao.AvancarLinha:
                    resposta = protocolo.AvancarLinha();
                    break;
                case Acao.ImprimirQrcode:
                    resposta = protocolo.ImprimirQrcode(informacaoImpressao.Conteudo, informacaoImpressao.TamanhoQrCode);
                    break;
                case Acao.ImprimirCodigoDeBarras:
                    resposta = protocolo.ImprimirCodigoDeBarras(informacaoImpressao.Conteudo);
                    break;
                case Acao.Centralizar:
                    resposta = protocolo.Centralizar();
                    break;
                case Acao.RemoverCentralizacao:
                    resposta = protocolo.RemoverCentralizacao();
                    break;
                case Acao.ImprimirImagem:
                    resposta = protocolo.ImprimirImagem(informacaoImpressao.Bitmap);
                    break;
            }
            ValidarErroSistema(resposta);
        }

        /// <summary>
        /// Central error check: RespostaComErro decides failure, and ErroSistemaBelririx supplies
        /// the error carried by the thrown exception.
        /// </summary>
        private void ValidarErroSistema(RespostaComando resposta)
        {
            if (resposta.RespostaComErro())
            {
                throw new Belririx.Core.Exceptions.BelririxException(resposta.ErroSistemaBelririx);
            }
        }
    }
}
