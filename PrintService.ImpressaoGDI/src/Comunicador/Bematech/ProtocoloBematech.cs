/*
 * Carries out ProtocoloBase's printer commands by calling functions exported from a native library
 * wrapped by bibliotecaImpressora. Each native function is reached through a private delegate
 * property. That property looks the function up by name on first use and keeps it in a field. Most
 * commands follow the same path: call the native function, turn its IntPtr result into an int with
 * ConverterPonteiroParaInt, then hand that code to ValidadorRetornoBematech and return the
 * RespostaComando it builds. Raw control sequences go through ExecutarComando and styled text
 * through the private EscreverTexto. Image printing catches and logs its own failures instead of
 * reporting them.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using log4net;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Impressora;
using LogoContribuinteFactory = PrintService.Dominio.Impressora.LogoContribuinteFactory;

namespace PrintService.ImpressaoGDI.Comunicador.Bematech
{
    internal class ProtocoloBematech : ProtocoloBase
    {
        /// <summary>
        /// ConfigurarModeloImpressora passes this value to the native call and also gives it to the
        /// validator. It is fixed, so no other model is ever selected from this class.
        /// </summary>
        private const int MODELO_MP_4200_TH = 7;

        /// <summary>
        /// Writes the bitmap, or a fallback image taken from this assembly, to a temporary file,
        /// because the native image call takes a file name rather than pixel data.
        /// </summary>
        private readonly LogoContribuinteFactory logoContribuinteFactory;
        /// <summary>
        /// Turns the int codes returned by the native calls into RespostaComando values, with a
        /// separate validator method for each kind of command.
        /// </summary>
        private readonly ValidadorRetornoBematech validadorRetorno;

        public const string NomeDll = "mp2032.dll";

        /// <summary>
        /// Cache for a native function delegate. Each of these fields stays null until its property
        /// below is first read, then holds the resolved delegate for the life of this instance.
        /// </summary>
        private ConfiguraCodigoBarrasDelegate configuraCodigoBarrasDelegate;
        private EscreverTextoDelegate formataTX;
        private CortarPapelDelegate acionaGuilhotina;
        private ComandoTXDelegate comandoTX;
        private IniciarPortaDelegate iniciaPorta;
        private FecharPortaDelegate fechaPorta;
        private ImprimirQrcodeDelegate imprimeCodigoQRCODE;
        private ImprimirCodigoDeBarrasDelegate imprimeCodigoBarrasCODE128;
        private ConfigurarModeloImpressoraDelegate configuraModeloImpressora;
        private ConfigurarTamanhoExtratoDelegate configuraTamanhoExtrato;
        private ImprimirImagemDelegate imprimeBmpEspecial;
        private ResetarImpressoraDelegate printerReset;
        /// <summary>
        /// log4net logger named after the class that declares the current method, found through
        /// reflection.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ProtocoloBematech(BibliotecaImpressora bibliotecaImpressora) : base(bibliotecaImpressora)
        {
            validadorRetorno = new ValidadorRetornoBematech();
            logoContribuinteFactory = new LogoContribuinteFactory();
        }

        private ConfiguraCodigoBarrasDelegate ConfiguraCodigoBarras
        {
            get
            {
                // Resolves ConfiguraCodigoBarras by name on first read and caches the result;
                // later reads reuse the cached delegate.
                return (configuraCodigoBarrasDelegate) ??
                       (configuraCodigoBarrasDelegate =
                           (ConfiguraCodigoBarrasDelegate) bibliotecaImpressora
                               .ChamarMetodo<ConfiguraCodigoBarrasDelegate>("ConfiguraCodigoBarras"));
            }
        }

        private EscreverTextoDelegate FormataTX
        {
            get
            {
                // If ChamarMetodo returns null, FuncaoNaoEncontrada throws before the assignment
                // runs. The field then stays null and the next read tries the lookup again. All
                // the accessors below work the same way.
                return formataTX ??
                       (formataTX =
                           (EscreverTextoDelegate) (bibliotecaImpressora.ChamarMetodo<EscreverTextoDelegate>("FormataTX") ??
                                                    FuncaoNaoEncontrada("FormataTX")));
            }
        }

        private CortarPapelDelegate AcionaGuilhotina
        {
            get
            {
                return acionaGuilhotina ??
                       (acionaGuilhotina =
                           (CortarPapelDelegate)
                           (bibliotecaImpressora.ChamarMetodo<CortarPapelDelegate>("AcionaGuilhotina") ??
                            FuncaoNaoEncontrada("AcionaGuilhotina")));
            }
        }

        private ComandoTXDelegate ComandoTX
        {
            get
            {
                // ExecutarComando uses this for every raw control sequence. If ComandoTX is
                // missing, Centralizar, RemoverCentralizacao, DefinirTipoDeProtocolo,
                // DefinirEspacamentoEntreLinhas and DefinirCodePage all throw.
                return comandoTX ??
                       (comandoTX =
                           (ComandoTXDelegate) (bibliotecaImpressora.ChamarMetodo<ComandoTXDelegate>("ComandoTX") ??
                                                FuncaoNaoEncontrada("ComandoTX")));
            }
        }

        private IniciarPortaDelegate IniciaPorta
        {
            get
            {
                return iniciaPorta ??
                       (iniciaPorta =
                           (IniciarPortaDelegate)
                           (bibliotecaImpressora.ChamarMetodo<IniciarPortaDelegate>("IniciaPorta") ??
                            FuncaoNaoEncontrada("IniciaPorta")));
            }
        }

        private FecharPortaDelegate FechaPorta
        {
            get
            {
                return fechaPorta ??
                       (fechaPorta =
                           (FecharPortaDelegate)
                           (bibliotecaImpressora.ChamarMetodo<FecharPortaDelegate>("FechaPorta") ??
                            FuncaoNaoEncontrada("FechaPorta")));
            }
        }

        private ImprimirQrcodeDelegate ImprimeCodigoQRCODE
        {
            get
            {
                return imprimeCodigoQRCODE ??
                       (imprimeCodigoQRCODE =
                           (ImprimirQrcodeDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ImprimirQrcodeDelegate>("ImprimeCodigoQRCODE") ??
                            FuncaoNaoEncontrada("ImprimeCodigoQRCODE")));
            }
        }

        private ImprimirCodigoDeBarrasDelegate ImprimeCodigoBarrasCODE128
        {
            get
            {
                return imprimeCodigoBarrasCODE128 ??
                       (imprimeCodigoBarrasCODE128 =
                           (ImprimirCodigoDeBarrasDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ImprimirCodigoDeBarrasDelegate>("ImprimeCodigoBarrasCODE128") ??
                            FuncaoNaoEncontrada("ImprimeCodigoBarrasCODE128")));
            }
        }

        private ConfigurarModeloImpressoraDelegate ConfiguraModeloImpressora
        {
            get
            {
                return configuraModeloImpressora ??
                       (configuraModeloImpressora =
                           (ConfigurarModeloImpressoraDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ConfigurarModeloImpressoraDelegate>("ConfiguraModeloImpressora") ??
                            FuncaoNaoEncontrada("ConfiguraModeloImpressora")));
            }
        }

        private ConfigurarTamanhoExtratoDelegate ConfiguraTamanhoExtrato
        {
            get
            {
                return configuraTamanhoExtrato ??
                       (configuraTamanhoExtrato =
                           (ConfigurarTamanhoExtratoDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ConfigurarTamanhoExtratoDelegate>("ConfiguraTamanhoExtrato") ??
                            FuncaoNaoEncontrada("ConfiguraTamanhoExtrato")));
            }
        }

        private ImprimirImagemDelegate ImprimeBmpEspecial
        {
            get
            {
                // ImprimirImagem may read this twice in one call: once for the given bitmap, and
                // once more for the fallback image if the first attempt fails.
                return imprimeBmpEspecial ??
                       (imprimeBmpEspecial =
                           (ImprimirImagemDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ImprimirImagemDelegate>("ImprimeBmpEspecial") ??
                            FuncaoNaoEncontrada("ImprimeBmpEspecial")));
            }
        }

        private ResetarImpressoraDelegate PrinterReset
        {
            get
            {
                return printerReset ??
                       (printerReset =
                           (ResetarImpressoraDelegate)
                           (bibliotecaImpressora.ChamarMetodo<ResetarImpressoraDelegate>("PrinterReset") ??
                            FuncaoNaoEncontrada("PrinterReset")));
            }
        }

        /// <summary>
        /// Declared to return Delegate so it can stand on the right of ?? in the accessors. It
        /// never returns: it throws with the function name and the library path.
        /// </summary>
        private Delegate FuncaoNaoEncontrada(string nomeFuncao)
        {
            throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraFuncaoNaoEncontradaNaDll(nomeFuncao,
                bibliotecaImpressora.Caminho));
        }

        /// <summary>
        /// Null flags print plain text. The validator gets an empty string as content, so the text
        /// itself is not passed on to it.
        /// </summary>
        public override RespostaComando EscreverTexto(string texto, EstiloFlags? estiloFlags)
        {
            var configuracaoTexto = ConfiguracaoTexto.Obter(estiloFlags);
            var codigoRetorno = EscreverTexto(texto, configuracaoTexto);
            return validadorRetorno.ValidarRetornoGenerico(codigoRetorno, TipoComando.EscreverTexto.ToString(), string.Empty);
        }

        public override RespostaComando CortarPapel()
        {
            logger.Debug("Cortando papel ");
            const int cortarTotal = 1;
            // The value 1 goes to the native cut call and is also given to the validator along
            // with the result code.
            var retornoCortarPapel = AcionaGuilhotina(cortarTotal);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoCortarPapel);
            return validadorRetorno.ValidarRetornoCortarPapel(codigoRetorno, cortarTotal);
        }

        public override RespostaComando IniciarPorta(string porta)
        {
            logger.Debug("Iniciando porta ");
            // The port string goes to the native call unchanged, marshaled as ANSI. The validator
            // receives only the result code.
            var retornoIniciaPorta = IniciaPorta(porta);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoIniciaPorta);

            return validadorRetorno.ValidarRetornoIniciarPorta(codigoRetorno);
        }

        public override RespostaComando FecharPorta()
        {
            logger.Debug("Fechando porta ");
            var retornoFechaPorta = FechaPorta();
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoFechaPorta);
            return validadorRetorno.ValidarRetornoGenerico(codigoRetorno, TipoComando.FecharPorta.ToString(), string.Empty);
        }

        /// <summary>
        /// Sends "\r\n" through the same FormataTX path as normal text, with every style value 0.
        /// The validator gets those two characters as content.
        /// </summary>
        public override RespostaComando AvancarLinha()
        {
            var conteudo = "\r\n";
            var configuracaoTexto = ConfiguracaoTexto.Obter(null);
            var codigoRetorno = EscreverTexto(conteudo, configuracaoTexto);
            return validadorRetorno.ValidarRetornoGenerico(codigoRetorno, TipoComando.AvancarLinha.ToString(), conteudo);
        }

        public override RespostaComando ImprimirQrcode(string conteudo, TamanhoQrCode tamanhoRQrCode)
        {
            // Only the module size depends on the caller. The four values below are fixed and are
            // logged together with it before the native call.
            var tamanhoQrcode = ObterTamanhoQrcodeEquivalenteParaBematech(tamanhoRQrCode);
            const int errorCorrectionLevel = 1;
            const int codeType = 0;
            const int qrCodeVersion = 10;
            const int encondingModes = 1;

            logger.Debug(
                $"Imprimindo QR Code {conteudo} - ErrorCorrectionLevel {errorCorrectionLevel} - ModuleSize {tamanhoQrcode} - CodeType {codeType} - qrCodeVersion {qrCodeVersion} - encondingModes {encondingModes}");

            var retornoImprimeCodigoQrCode = ImprimeCodigoQRCODE(errorCorrectionLevel, tamanhoQrcode, codeType, qrCodeVersion,
                encondingModes, conteudo);

            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoImprimeCodigoQrCode);
            return validadorRetorno.ValidarRetornoCodigoDeBarras(codigoRetorno, TipoComando.ImprimirQrcode.ToString(), conteudo);
        }

        public override RespostaComando ImprimirCodigoDeBarras(string conteudo)
        {
            logger.Debug("Imprimindo código de barras code 128 ");
            // The content goes to the native call unchanged. Its result is checked by the same
            // validator method that ImprimirQrcode uses.
            var retornoImprimeCodigoBarrasCode128 = ImprimeCodigoBarrasCODE128(conteudo);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoImprimeCodigoBarrasCode128);
            return validadorRetorno.ValidarRetornoCodigoDeBarras(codigoRetorno, TipoComando.ImprimirCodigoDeBarras.ToString(),
                conteudo);
        }

        public override RespostaComando ConfigurarModeloImpressora()
        {
            logger.Debug("Configurando modelo da impressora");
            var retornoConfiguraModeloImpressora = ConfiguraModeloImpressora(MODELO_MP_4200_TH);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoConfiguraModeloImpressora);
            return validadorRetorno.ValidarRetornoConfigurarModeloImpressora(codigoRetorno, MODELO_MP_4200_TH);
        }

        public override RespostaComando ConfigurarTamanhoExtrato(int tamanhoExtrato)
        {
            logger.Debug("Configurando tamanho do extrato");
            // tamanhoExtrato goes to the native call with no range check here, and it is also
            // given to the validator.
            var retornoConfiguraTamanhoExtrato = ConfiguraTamanhoExtrato(tamanhoExtrato);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoConfiguraTamanhoExtrato);
            return validadorRetorno.ValidarRetornoConfigurarTamanhoExtrato(codigoRetorno, tamanhoExtrato);
        }

        public override RespostaComando ImprimirImagem(System.Drawing.Bitmap bitmap)
        {
            logger.Debug("Imprimindo imagem");
            // This method always returns Sucesso. A bad result code or an exception is only logged
            // inside ImprimirImagemSemLancarExcecao.
            ImprimirImagemSemLancarExcecao(bitmap);
            return RespostaComando.Sucesso();
        }

        public override RespostaComando Centralizar()
        {
            // Three one-character entries: ESC (27), 'a', then char 1. RemoverCentralizacao sends
            // the same three entries with char 0 as the last one.
            string[] comandos = {Convert.ToChar(27).ToString(), "a", Convert.ToChar(1).ToString()};
            return ExecutarComando(comandos, TipoComando.Centralizar);
        }

        public override RespostaComando RemoverCentralizacao()
        {
            string[] comandos = {Convert.ToChar(27).ToString(), "a", Convert.ToChar(0).ToString()};
            return ExecutarComando(comandos, TipoComando.RemoverCentralizacao);
        }

        public override RespostaComando DefinirTipoDeProtocolo()
        {
            // Four one-character entries: GS (29), 'ù', '5' and char 0, so ExecutarComando passes
            // a count of 4.
            string[] comandos = {Convert.ToChar(29).ToString(), "ù", "5", Convert.ToChar(0).ToString()};
            return ExecutarComando(comandos, TipoComando.DefinirTipoDeProtocolo);
        }

        public override RespostaComando DefinirEspacamentoEntreLinhas()
        {
            // Three one-character entries: ESC (27), '3', then char 24.
            string[] comandos = {Convert.ToChar(27).ToString(), "3", Convert.ToChar(24).ToString()};
            return ExecutarComando(comandos, TipoComando.DefinirEspacamentoEntreLinhas);
        }

        public override RespostaComando DefinirCodePage()
        {
            // Three one-character entries: ESC (27), 't', then char 2.
            string[] comandos = {Convert.ToChar(27).ToString(), "t", Convert.ToChar(2).ToString()};
            return ExecutarComando(comandos, TipoComando.DefinirCodePage);
        }

        public override RespostaComando ConfigurarCodigoDeBarras()
        {
            // These barcode settings are fixed, logged, and sent once. The validator gets null
            // content because no barcode data is involved at this step.
            const int altura = 130;
            const int largura = 1;
            const int posicao = 0;
            const int fonte = 0;
            const int margem = 0;

            logger.Debug(
                $"Configurando código de barras: Altura {altura} - Largura {largura} - Posição {posicao} - Fonte {fonte} - Margem {margem}");
            var retornoConfigurarCodigoDeBarras = ConfiguraCodigoBarras(altura, largura, posicao, posicao, margem);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoConfigurarCodigoDeBarras);
            return validadorRetorno.ValidarRetornoCodigoDeBarras(codigoRetorno, TipoComando.ConfigurarCodigoDeBarras.ToString(), null);
        }

        /// <summary>
        /// Joins the entries into one string and passes comandos.Length as the count. That count
        /// matches the string length only because every entry here is a single character. For
        /// example, Centralizar gives a 3-character string and a count of 3. The joined string is
        /// logged and given to the validator as content.
        /// </summary>
        private RespostaComando ExecutarComando(string[] comandos, TipoComando tipoComando)
        {
            var comandoEmExecucao = string.Concat(comandos);
            logger.Debug("Executando comando " + comandoEmExecucao);
            var retornoComandoTx = ComandoTX(comandoEmExecucao, comandos.Length);
            var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoComandoTx);
            return validadorRetorno.ValidarRetornoGenerico(codigoRetorno, tipoComando.ToString(), comandoEmExecucao);
        }

        /// <summary>
        /// tipoLetra 1 and expandido 0 are fixed. Italico, Sublinhado and Negrito come from
        /// configuracaoTexto, and Negrito goes into the native enfatizado parameter. Returns the
        /// raw int code so each caller can choose its own validation.
        /// </summary>
        private int EscreverTexto(string texto, ConfiguracaoTexto configuracaoTexto)
        {
            const int tipoLetra = 1;
            const int expandido = 0;

            logger.Debug(
                $"Escrevendo texto {texto} - Tipo letra {tipoLetra} - Italico {configuracaoTexto.Italico} - Sublinhado {configuracaoTexto.Sublinhado} - Expandido {expandido} - Enfatizado {configuracaoTexto.Negrito}");
            var retornoEscrever = FormataTX(texto, tipoLetra, configuracaoTexto.Italico,
                configuracaoTexto.Sublinhado, expandido, configuracaoTexto.Negrito);

            return bibliotecaImpressora.ConverterPonteiroParaInt(retornoEscrever);
        }

        /// <summary>
        /// First tries to print the caller's bitmap from a temporary file. If the validator reports
        /// an error, it tries once more with a fallback image. Nothing is thrown to the caller:
        /// failures at any step end up in the log.
        /// </summary>
        private void ImprimirImagemSemLancarExcecao(System.Drawing.Bitmap bitmap)
        {
            try
            {
                // The path returned here is what ImprimeBmpEspecial receives as its file name.
                var diretorioTemporario = logoContribuinteFactory.CriarLogoEmDiretorioTemporario(bitmap);
                logger.Debug("Imprimir logo do contribuinte " + diretorioTemporario);

                const int xScale = 43;
                const int yScale = 50;
                const int iAngle = 0;

                // xScale, yScale and iAngle are fixed, and the retry below reuses the same values.
                var retornoImprimirImagem = ImprimeBmpEspecial(diretorioTemporario, xScale, yScale, iAngle);
                var codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoImprimirImagem);

                var respostaComando = validadorRetorno.ValidarRetornoImprimirImagem(codigoRetorno, diretorioTemporario);

                if (respostaComando.RespostaComErro())
                {
                    logger.ErrorFormat("Erro ao chamar comando de imprimir imagem. Detalhes {0}", respostaComando.ErroSistemaBelririx);

                    // The fallback image comes from the executing assembly and is written to a new
                    // temporary path, replacing the first path before the second call.
                    diretorioTemporario = logoContribuinteFactory.CriarLogoFalsaEmDiretorioTemporario(Assembly.GetExecutingAssembly());
                    retornoImprimirImagem = ImprimeBmpEspecial(diretorioTemporario, xScale, yScale, iAngle);

                    codigoRetorno = bibliotecaImpressora.ConverterPonteiroParaInt(retornoImprimirImagem);

                    respostaComando = validadorRetorno.ValidarRetornoImprimirImagem(codigoRetorno, diretorioTemporario);

                    // A second failure is only logged; no further attempt is made.
                    if (respostaComando.RespostaComErro())
                    {
                        logger.ErrorFormat("Erro ao imprimir logo falsa do contribuinte. Detalhes {0}",
                            respostaComando.ErroSistemaBelririx);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches every exception, including the one FuncaoNaoEncontrada throws when
                // ImprimeBmpEspecial is missing from the library, so none of them reach the
                // caller.
                logger.ErrorFormat("Erro ao imprimir logo do contribuinte. Detalhes {0}", ex);
            }
        }

        private int ObterTamanhoQrcodeEquivalenteParaBematech(TamanhoQrCode tamanhoRQrCode)
        {
            const int pequeno = 5;
            const int medio = 4;

            // Only Impressao_Tres_E_Meio maps to 4; every other TamanhoQrCode value maps to 5.
            if (tamanhoRQrCode != TamanhoQrCode.Impressao_Tres_E_Meio)
                return pequeno;

            return medio;
        }

        public override RespostaComando DefinirTamanhoFonte()
        {
            // Sends nothing to the printer and reports success. ResetarImpressora and LimparBuffer
            // below do the same.
            return RespostaComando.Sucesso();
        }

        public override RespostaComando ResetarImpressora()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando LimparBuffer()
        {
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// Every delegate here has the same shape: StdCall, strings marshaled as ANSI, and the
        /// native result returned as a pointer-sized IntPtr, which ConverterPonteiroParaInt turns
        /// into an int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr EscreverTextoDelegate(string texto, int TipoLetra, int italico, int sublinhado, int expandido,
            int enfatizado);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ComandoTXDelegate(string comando, int tComando);

        /// <summary>
        /// Arguments are passed by position, so the order Altura, Largura, Posicao, Fonte, Margem
        /// must match the native function.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ConfiguraCodigoBarrasDelegate(
            int Altura,
            int Largura,
            int Posicao,
            int Fonte,
            int Margem
        );

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr CortarPapelDelegate(int parcial_full);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr IniciarPortaDelegate(string porta);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr FecharPortaDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ImprimirQrcodeDelegate(int errorCorrectionLevel, int moduleSize, int codeType, int QRCodeVersion,
            int encodingModes, string codeQr);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ImprimirCodigoDeBarrasDelegate(string texto);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ConfigurarModeloImpressoraDelegate(int model);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ConfigurarTamanhoExtratoDelegate(int tamanho);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ImprimirImagemDelegate(string sFileName, int xScale, int yScale, int iAngle);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private delegate IntPtr ResetarImpressoraDelegate();
    }
}
