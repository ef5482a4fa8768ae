using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao;
using Belririx.Core.Constante;
using Belririx.Core.Dominio.ValueObjects;
using Belririx.Core.Extensions;
using log4net;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PrintService.Dominio.Configuracao;
using PrintService.ImpressaoGDI.Dispositivo;
using PrintService.ImpressaoGDI.Comunicador;
using PrintService.ImpressaoGDI.Formatador;
using System.Reflection;
using System;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico
{
    /// <summary>
    /// Builds an NFC-e receipt for a sale and sends it to a thermal printer, either by printer name
    /// (USB) or by serial port.
    /// </summary>
    internal class GeradorCupomFiscalTermico : IGeradorCupomFiscalTermico
    {
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioImagem repositorioImagem;
        private readonly IConfiguracaoImpressoraTermicaSerialFactory configuracaoImpressoraTermicaSerialFactory;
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
        /// Entry point for normal printing. The outcome is always reported through the command as
        /// success or failure, and exceptions are logged, not rethrown.
        /// </summary>
        public void ImprimirCupomFiscalTermico(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal)
        {
            try
            {
                var configuracao = repositorioConfiguracao.ObterConfiguracao();

                // Without a stored configuration there is no printer to use, so the command fails
                // before anything is printed.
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
        /// Prints using a configuration supplied by the caller instead of the stored one, so a
        /// printer can be tried before its settings are saved.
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

        private void Imprimir(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal, IConfiguracaoImpressoraTermica configuracaoImpressora, PontoDeVenda.Dominio.Vendas.Entidades.Venda venda)
        {
            logger.InfoFormat("Forma de impressão: {0}.", configuracaoImpressora.FormaImpressao);

            // With NaoImprime the command is marked successful and nothing is generated or sent.
            // The public callers then call Sucesso a second time.
            switch (configuracaoImpressora.FormaImpressao)
			{
				case PontoDeVenda.Dominio.Impressao.FormaImpressao.NaoImprime:
                    comandoImprimirCupomFiscal.Sucesso();
					break;
				default:

                    var impressoraDevice = ObterImpressora(configuracaoImpressora);

                    Imagem logo = repositorioImagem.ObterLogoEmpresa();

                    var empresa = repositorioEmpresa.ObterEmpresa();

                    // A missing logo becomes a null array, and the layout then skips the header
                    // image.
                    var byteArrayLogoEmpresa = logo != null ? logo.Arquivo.Conteudo : null;

                    string portaCOM = null;

                    // The non-serial path uses the native-driver type, and the port stays null.
                    // The serial path uses ESC/POS and passes the configured port to the
                    // communicator.
                    TipoImpressora tipoImpressora = TipoImpressora.Hardware_Nativo_Epson_Matricial;

                    if (configuracaoImpressora.UsaComunicacaoSerial)
                    {
                        tipoImpressora = TipoImpressora.Impressora_Termica_ESCPOS;
                        portaCOM = configuracaoImpressora.Porta;
                    }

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

                    // The communicator is chosen by printer type, so it must match the type used
                    // to generate the document above.
                    ComunicadorImpressoraFactory.Obter(new PrintService.Dominio.Configuracao.ConfiguracaoIntegracao { TipoImpressora = tipoImpressora }).Enviar(documentoImpressao, portaCOM);
					break;
			}
        }

        /// <summary>
        /// Returns the document generator for the configured connection. The line width comes from
        /// the configuration and must have a value, or .Value throws.
        /// </summary>
        private GeradorDocumentoImpressaoCupomBase<DadosImpressaoCupomVenda> ObterImpressora(IConfiguracaoImpressoraTermica configuracaoImpressora)
        {
            const TipoImpressora USB = TipoImpressora.Hardware_Nativo_Epson_Matricial;
            const TipoImpressora SERIAL = TipoImpressora.Impressora_Termica_ESCPOS;

            // Registers the NFC-e layout with the layout store on every call, before the printer
            // factory builds a generator.
            ArmazemLayoutsDeImpressao<DadosImpressaoCupomVenda>.RegistrarLayoutImpressao(new LayoutImpressaoTermicaNFCe());

            var quantidade = configuracaoImpressora.QuantidadeCaracteresPorLinha.Value;

            if (configuracaoImpressora.UsaComunicacaoSerial)
            {
                var configuracaoImpressoraSerial = configuracaoImpressoraTermicaSerialFactory.ConfiguracaoPadrao();

                var configuracaoSerial = ObterConfiguracaoPortaSerial(configuracaoImpressoraSerial, configuracaoImpressora.Porta);

                return new ImpressoraCupomFactory().ObterPara(SERIAL, configuracaoSerial).ObterImpressora<DadosImpressaoCupomVenda>(quantidade);
            }

            return new ImpressoraCupomFactory().ObterPara(USB, configuracaoImpressora.NomeImpressora).ObterImpressora<DadosImpressaoCupomVenda>(quantidade);
        }

        /// <summary>
        /// Builds the serial settings string "port,baud,parity,stopbits,databits", with enums
        /// written as their integer values. Example: "COM3,9600,0,1,8".
        /// </summary>
        private string ObterConfiguracaoPortaSerial(IConfiguracaoImpressoraTermicaSerial configuracaoPadrao, string portaCOM)
        {
            var configuracaoSerial = new System.Text.StringBuilder();

            configuracaoSerial.Append(portaCOM).Append(",");
            configuracaoSerial.Append(configuracaoPadrao.BitsPorSegundo).Append(",");
            configuracaoSerial.Append((int)configuracaoPadrao.Paridade).Append(",");
            configuracaoSerial.Append((int)configuracaoPadrao.BitsParada).Append(",");
            configuracaoSerial.Append(configuracaoPadrao.BitsDados);

            return configuracaoSerial.ToString();
        }

    }
}
