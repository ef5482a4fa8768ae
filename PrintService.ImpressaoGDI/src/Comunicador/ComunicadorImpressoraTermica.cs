/*
 * Sends a thermal document's byte lines to a printer over a serial port, using either a native or
 * a .NET Framework serial helper chosen by the two factory methods. Each line goes through a
 * QosImpressora that wraps the helper's Write with the configured delay. Enviar parses the
 * destination string into port settings, opens the port and writes the lines in order. Once Init
 * has run, a finally block releases the port whether writing succeeds or fails.
 */
using System;
using System.Linq;
using System.Threading;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using PrintService.Impressao.Helper.Configuracoes;
using PrintService.Impressao.Impressao;
using PrintService.ImpressaoGDI.Comunicacao;
using Belririx.Core.Exceptions.BelririxCommons;
using Belririx.Core.Exceptions.BelririxCommons.PrintService;
using log4net;
using System.Reflection;

namespace PrintService.ImpressaoGDI.Comunicador
{
    internal class ComunicadorImpressoraTermica : IComunicadorImpressora
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lines equal to this byte sequence are treated as a paper cut and get extra pauses around
        /// them.
        /// </summary>
        private static readonly byte[] COMANDO_CORTAR_PAPEL = new byte[] { 0x1D, 0x56, 0x42, 0x01 };
        private readonly ISerialCommHelper serialCommHelper;
        private readonly QosImpressora qosImpressora;

        internal ComunicadorImpressoraTermica(ISerialCommHelper serialCommHelper, QosImpressora qosImpressora)
        {
            this.serialCommHelper = serialCommHelper;
            this.qosImpressora = qosImpressora;
        }

        /// <summary>
        /// Both factories bind the QosImpressora write callback to the same helper instance given
        /// to the communicator, so paced writes go to the port that Enviar opens.
        /// </summary>
        public static IComunicadorImpressora CriarComunicadorImpressoraSerialNativo(ConfiguracaoIntegracao configuracaoIntegracao)
        {
            var serialCommHelper = new NativeSerialCommHelper();
            var qosImpressoraSerial = new QosImpressora(configuracaoIntegracao.Delay, bytes => serialCommHelper.Write(bytes, bytes.Length));
            var comunicadorSerial = new ComunicadorImpressoraTermica(serialCommHelper, qosImpressoraSerial);
            return comunicadorSerial;
        }

        public static IComunicadorImpressora CriarComunicadorImpressoraSerialDoFramework(ConfiguracaoIntegracao configuracaoIntegracao)
        {
            var serialCommHelper = new FrameworkSerialPortCommHelper();
            var qosImpressoraSerial = new QosImpressora(configuracaoIntegracao.Delay, bytes => serialCommHelper.Write(bytes, bytes.Length));
            var comunicadorSerial = new ComunicadorImpressoraTermica(serialCommHelper, qosImpressoraSerial);
            return comunicadorSerial;
        }

        /// <summary>
        /// The destination is a serial setting string rather than a printer name;
        /// ConfiguracaoPortaSerial parses it into port, baud rate, parity, stop bits and byte size
        /// for Init.
        /// </summary>
        public void Enviar(EntidadeImpressao entidadeImpressao, string portaComunicacaoImpressora)
        {
            var documentoTermico = entidadeImpressao as DocumentoImpressaoTermica;
            var configurador = new ConfiguracaoPortaSerial(portaComunicacaoImpressora);

            logger.DebugFormat("Formato de configuração esperado: {0}. Exemplo: COM4,9600,0,1,8", configurador.FormatoConteudoConfiguracao);
            logger.DebugFormat("Formato de configuração recebido: {0}.", portaComunicacaoImpressora);
            logger.DebugFormat("Iniciando comunicação com a impressora. {0}. Identificação do documento sendo impresso: {1}", configurador, documentoTermico.Identificacao);

            // A blank port name is rejected before Init, so no port is opened and UnInit is not
            // reached.
            if (String.IsNullOrWhiteSpace(configurador.Porta))
                throw new PrintServicePortaImpressoraSerialException();

            serialCommHelper.Init(configurador.Porta, configurador.baudRate, configurador.party, configurador.stopBits, configurador.bytesSize);
            try
            {
                // If the port did not open, nothing is printed and an error is raised.
                if (serialCommHelper.IsValid)
                {
                    foreach (var bytes in documentoTermico.LinhasConteudo)
                    {
                        // SequenceEqual compares contents, so a line counts as a cut only if it
                        // matches COMANDO_CORTAR_PAPEL in both length and every byte.
                        if (bytes.SequenceEqual(COMANDO_CORTAR_PAPEL))
                        {
                            Thread.Sleep(200); // WA para evitar que o cutter da impressora trave
                            qosImpressora.EnviarBytes(bytes);
                            Thread.Sleep(200); // WA para evitar que o cutter da impressora trave
                        }
                        else
                            qosImpressora.EnviarBytes(bytes);
                    }
                }
                else
                    throw new PrintServicePortaImpressoraSerialException();
            }
            finally
            {
                // Runs after a successful write, an invalid port or a failed write, so the port
                // opened by Init is released in each of these cases.
                serialCommHelper.UnInit();
            }

            // Reached only when no exception was thrown.
            logger.DebugFormat("Finalizado processo de impressão do documento: {0}", documentoTermico.Identificacao);
        }
    }
}
