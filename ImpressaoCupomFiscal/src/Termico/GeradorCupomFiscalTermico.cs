/*
 * Prints a fiscal receipt on a thermal printer, using either the stored system configuration or a
 * test configuration passed in. Both public entry points go through Imprimir. Imprimir builds a
 * layout-backed printer device and gathers the sale, company and logo into print data through the
 * injected factory. It then renders the document and sends it through a communicator chosen by
 * printer type. The printer type comes from the printer name and is replaced by Serial when serial
 * communication is configured; in that case the send target is a serial settings string instead of
 * the name. Outcomes are reported on the command object, and exceptions become a generic failure
 * plus a log entry.
 */
using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao;
using Belririx.Core.Constante;
using Belririx.Core.Extensions;
using log4net;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Impressao;
using PrintService.Dominio.Configuracao;
using PrintService.ImpressaoGDI.Dispositivo;
using PrintService.ImpressaoGDI.Comunicador;
using PrintService.ImpressaoGDI.Formatador;
using System.Reflection;
using System;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico
{
    internal class GeradorCupomFiscalTermico : IGeradorCupomFiscalTermico
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioImagem repositorioImagem;
        private readonly IConfiguracaoImpressoraTermicaSerialFactory configuracaoImpressoraTermicaSerialFactory;
        /// <summary>
        /// Logger named after the declaring type, resolved through reflection when the instance is
        /// created.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IDadosImpressaoCupomFactory dadosImpressaoCupomFactory;

        public GeradorCupomFiscalTermico(
            IRepositorioConfiguracao repositorioConfiguracao,
            IRepositorioEmpresa repositorioEmpresa,
            IRepositorioImagem repositorioImagem,
            IConfiguracaoImpressoraTermicaSerialFactory configuracaoImpressoraTermicaSerialFactory,
            IDadosImpressaoCupomFactory dadosImpressaoCupomFactory)
        {
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioImagem = repositorioImagem;
            this.configuracaoImpressoraTermicaSerialFactory = configuracaoImpressoraTermicaSerialFactory;
            this.dadosImpressaoCupomFactory = dadosImpressaoCupomFactory;
        }

        /// <summary>
        /// Entry point for a real sale: reads the saved configuration and prints with its printer
        /// data. A missing configuration fails the command and returns without printing. Any
        /// exception, including one raised inside Imprimir, is caught, turned into a generic
        /// failure on the command and logged.
        /// </summary>
        public void ImprimirCupomFiscalTermico(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal)
        {
            try
            {
                var configuracao = repositorioConfiguracao.ObterConfiguracao();

                if(configuracao == null)
                {
                    comandoImprimirCupomFiscal.Falhou("Não foi definida uma configuração para o Sistema");
                    return;
                }

                Imprimir(comandoImprimirCupomFiscal, configuracao.ConfiguracaoImpressoraDados, comandoImprimirCupomFiscal.Venda);
                comandoImprimirCupomFiscal.Sucesso();
            }
            catch(Exception ex)
            {
                comandoImprimirCupomFiscal.Falhou("Ocorreu um erro ao imprimir o cupom fiscal");
                logger.Error("Ocorreu um erro ao imprimir o cupom fiscal", ex);
            }
        }

        /// <summary>
        /// Same flow as ImprimirCupomFiscalTermico, but with a printer configuration supplied by
        /// the caller, so no repository configuration is read or null-checked.
        /// </summary>
        public void TestarImpressaoTermica(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal, IConfiguracaoImpressoraTermica configuracaoDeTeste)
        {
            try
            {
                Imprimir(comandoImprimirCupomFiscal, configuracaoDeTeste, comandoImprimirCupomFiscal.Venda);
                comandoImprimirCupomFiscal.Sucesso();
            }
            catch (Exception ex)
            {
                comandoImprimirCupomFiscal.Falhou("Ocorreu um erro ao imprimir o cupom fiscal");
                logger.Error("Ocorreu um erro ao imprimir o cupom fiscal", ex);
            }
        }

        /// <summary>
        /// Dispatches on FormaImpressao. NaoImprime marks the command successful without touching
        /// any printer; every other value takes the full build-and-send path below.
        /// </summary>
        private void Imprimir(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal, IConfiguracaoImpressoraTermica configuracaoImpressora, PontoDeVenda.Dominio.Vendas.Entidades.Venda venda)
        {
            logger.InfoFormat("Forma de impressão: {0}.", configuracaoImpressora.FormaImpressao);

            switch (configuracaoImpressora.FormaImpressao)
			{
				case PontoDeVenda.Dominio.Impressao.FormaImpressao.NaoImprime:
                    comandoImprimirCupomFiscal.Sucesso();
					break;
				default:

                    // The device is built first, which also registers the NFC-e layout and reads
                    // QuantidadeCaracteresPorLinha, so a missing line width throws here before any
                    // repository is read.
                    var impressoraDevice = ObterImpressora(configuracaoImpressora);

                    Imagem logo = repositorioImagem.ObterLogoEmpresa();

                    var empresa = repositorioEmpresa.ObterEmpresa();

                    // A missing logo yields a null byte array, which is passed on to the data
                    // factory unchanged.
                    var byteArrayLogoEmpresa = logo != null ? logo.Arquivo.Conteudo : null;

                    // The non-serial path prints to the named printer ("ip:porta" is a network
                    // printer). The serial path uses ESC/POS and passes the port with its serial
                    // settings to the communicator.
                    string portaCOM = configuracaoImpressora.NomeImpressora;

                    TipoImpressora tipoImpressora = ObterTipoImpressoraPeloNome(configuracaoImpressora.NomeImpressora);

                    // Serial communication overrides the type derived from the name, so a name
                    // shaped like "ip:porta" is ignored when UsaComunicacaoSerial is set. The send
                    // target becomes the serial settings string built from the default settings
                    // and Porta, the same string ObterImpressora builds for the device.
                    if (configuracaoImpressora.UsaComunicacaoSerial)
                    {
                        tipoImpressora = TipoImpressora.Serial;
                        portaCOM = ObterConfiguracaoPortaSerial(configuracaoImpressoraTermicaSerialFactory.ConfiguracaoPadrao(), configuracaoImpressora.Porta);
                    }

                    // The print data receives the final printer type, so on the serial path the
                    // factory sees Serial.
                    var dadosImpressao = dadosImpressaoCupomFactory.Obter
                        (
                    tipoImpressora,
                            venda,
                    empresa,
                    comandoImprimirCupomFiscal.ImprimirViaEstabelecimento,
                        byteArrayLogoEmpresa,
                        comandoImprimirCupomFiscal.EhImpressaoDeTeste
                        );

                    var documentoImpressao = impressoraDevice.GerarDocumentoParaImpressao(dadosImpressao);

                    logger.InfoFormat("Tipo de impressora: {0}, porta da impressora: {1}, identificação documento impressão: {2}", tipoImpressora, portaCOM, documentoImpressao.Identificacao);

                    // A new integration configuration carrying only the printer type selects the
                    // communicator. The document is sent to portaCOM, which holds either the
                    // printer name or the serial settings string.
                    ComunicadorImpressoraFactory.Obter(new PrintService.Dominio.Configuracao.ConfiguracaoIntegracao { TipoImpressora = tipoImpressora }).Enviar(documentoImpressao, portaCOM);
					break;
			}
        }

        /// <summary>
        /// Returns the device that renders DadosImpressaoCupomVenda at the configured characters
        /// per line, registering the NFC-e layout with ArmazemLayoutsDeImpressao on every call
        /// before asking for it. The width is read with .Value, so a null width throws
        /// InvalidOperationException, which the public methods turn into a failed command.
        /// </summary>
        private GeradorDocumentoImpressaoCupomBase<DadosImpressaoCupomVenda> ObterImpressora(IConfiguracaoImpressoraTermica configuracaoImpressora)
        {
            const TipoImpressora SERIAL = TipoImpressora.Serial;

            ArmazemLayoutsDeImpressao<DadosImpressaoCupomVenda>.RegistrarLayoutImpressao(new LayoutImpressaoTermicaNFCe());

            var quantidade = configuracaoImpressora.QuantidadeCaracteresPorLinha.Value;

            // Serial devices are requested with the serial settings string; otherwise the type
            // comes from the printer name and the name itself is the target.
            if (configuracaoImpressora.UsaComunicacaoSerial)
            {
                var configuracaoImpressoraSerial = configuracaoImpressoraTermicaSerialFactory.ConfiguracaoPadrao();

                var configuracaoSerial = ObterConfiguracaoPortaSerial(configuracaoImpressoraSerial, configuracaoImpressora.Porta);

                return new ImpressoraCupomFactory().ObterPara(SERIAL, configuracaoSerial).ObterImpressora<DadosImpressaoCupomVenda>(quantidade);
            }

            return new ImpressoraCupomFactory().ObterPara(ObterTipoImpressoraPeloNome(configuracaoImpressora.NomeImpressora), configuracaoImpressora.NomeImpressora).ObterImpressora<DadosImpressaoCupomVenda>(quantidade);
        }

        /// <summary>
        /// A printer named by a numeric "ip:porta" is a network printer; any other name is a
        /// Windows printer.
        /// </summary>
        private static TipoImpressora ObterTipoImpressoraPeloNome(string nomeImpressora)
        {
            // A null name becomes empty and so yields a single part. Example: an IPv4 address, a
            // colon and 9100 split into two parts that both parse, giving Rede. A plain name
            // without a colon gives one part, and IPv6 text splits into more than two, so both
            // give WindowsLayoutTermico.
            var partes = (nomeImpressora ?? string.Empty).Split(':');
            System.Net.IPAddress ip;
            int porta;

            return partes.Length == 2 && System.Net.IPAddress.TryParse(partes[0], out ip) && int.TryParse(partes[1], out porta)
                ? TipoImpressora.Rede
                : TipoImpressora.WindowsLayoutTermico;
        }

        /// <summary>
        /// Builds the serial settings string "port,baud,parity,stopbits,databits"; parity is
        /// written as the helpers read it (0 none, 1 odd, 2 even). Example: "COM3,9600,0,1,8".
        /// </summary>
        private string ObterConfiguracaoPortaSerial(IConfiguracaoImpressoraTermicaSerial configuracaoPadrao, string portaCOM)
        {
            var configuracaoSerial = new System.Text.StringBuilder();

            // A null port appends nothing, so the string would then start with a comma.
            configuracaoSerial.Append(portaCOM).Append(",");
            configuracaoSerial.Append(configuracaoPadrao.BitsPorSegundo).Append(",");
            // Any parity value other than Nenhum and Impar is written as 2.
            configuracaoSerial.Append(configuracaoPadrao.Paridade == TipoParidade.Nenhum ? 0 : configuracaoPadrao.Paridade == TipoParidade.Impar ? 1 : 2).Append(",");
            // Stop bits are written as the numeric value of the TipoBitParada member.
            configuracaoSerial.Append((int)configuracaoPadrao.BitsParada).Append(",");
            configuracaoSerial.Append(configuracaoPadrao.BitsDados);

            return configuracaoSerial.ToString();
        }

    }
}
