/*
 * Drives a receipt printer through a native DLL held by the base class's BibliotecaImpressora.
 * Each command resolves a cdecl export by name on first use and calls it with the handle kept in
 * ponteiroImpressora. It then hands the integer status to ValidadorRetornoLorvitec, which turns it
 * into a RespostaComando. Only ConfigurarModeloImpressora fills that handle, so until it runs
 * every other command passes zero. Most settings are fixed in the methods, several commands return
 * success without touching the DLL, and image printing falls back to a built-in logo and never
 * reports its own failure.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using log4net;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Impressora;

namespace PrintService.ImpressaoGDI.Comunicador.Lorvitec
{
    public class ProtocoloLorvitec : ProtocoloBase
    {
        /// <summary>
        /// Native printer handle shared by every DLL call; it stays zero until CriarImpressora
        /// writes it through its ref parameter inside ConfigurarModeloImpressora.
        /// </summary>
        private nint ponteiroImpressora;
        private readonly LogoContribuinteFactory logoContribuinteFactory;
        private readonly ValidadorRetornoLorvitec validadorRetornoLorvitec;

        public const string NomeDll = "HprtPrinter.dll";
        /// <summary>
        /// Cached export delegates, each null until the matching property below resolves it on
        /// first access; after that the same delegate is reused for every call.
        /// </summary>
        private PortOpenDelegate iniciaPorta;
        private PortCloseDelegate fechaPorta;
        private PrintTextDelegate imprimirTexto;
        private PrtPrinterCreatorDelegate criarImpressora;
        private PrtPrinterInitializeDelegate limparBufferImpressora;
        private PrtCutPaperDelegate cortarPapel;
        private PrtPrintBarCodeDelegate imprimirQRCode;
        private PrtPrintSymbolWDelegate imprimirSymbol;
        private PrtPrintImageDelegate imprimirImagem;
        private PrtSetTextLineSpaceDelegate espacamentoEntreLinhas;
        private PrtSetCharacterSetDelegate definindoCodePage;
        private PrtSetTextFontDelegate prtSetTextFont;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Text attribute flags for PrtPrintTextW; EscreverTexto passes exactly one of them per
        /// call and never combines them.
        /// </summary>
        public static readonly int TEXT_FONT_EMPHASIZED = 0x0002;
        public static readonly int TEXT_FONT_UNDERLINE_MODE = 0x0004;
        public static readonly int TEXT_FONT_DH_MODE = 0x0010;

        public ProtocoloLorvitec(BibliotecaImpressora bibliotecaImpressora) : base(bibliotecaImpressora)
        {
            logoContribuinteFactory = new LogoContribuinteFactory();
            validadorRetornoLorvitec = new ValidadorRetornoLorvitec();
        }

        /// <summary>
        /// Looks the export up by name once and stores it. When ChamarMetodo returns null,
        /// FuncaoNaoEncontrada throws before the assignment, so the field stays null and the next
        /// access tries the lookup again. Every property below follows this pattern.
        /// </summary>
        private PortOpenDelegate IniciaPorta => iniciaPorta ?? (iniciaPorta = (PortOpenDelegate)(bibliotecaImpressora.ChamarMetodo<PortOpenDelegate>("PrtPortOpenW") ?? FuncaoNaoEncontrada("PrtPortOpenW")));

        private PortCloseDelegate FechaPorta => fechaPorta ?? (fechaPorta = (PortCloseDelegate)(bibliotecaImpressora.ChamarMetodo<PortCloseDelegate>("PrtPortClose") ?? FuncaoNaoEncontrada("PrtPortClose")));

        private PrintTextDelegate ImprimirTexto => imprimirTexto ?? (imprimirTexto = (PrintTextDelegate)(bibliotecaImpressora.ChamarMetodo<PrintTextDelegate>("PrtPrintTextW") ?? FuncaoNaoEncontrada("PrtPrintTextW")));

        private PrtPrinterCreatorDelegate CriarImpressora => criarImpressora ?? (criarImpressora = (PrtPrinterCreatorDelegate)(bibliotecaImpressora.ChamarMetodo<PrtPrinterCreatorDelegate>("PrtPrinterCreatorW") ?? FuncaoNaoEncontrada("PrtPrinterCreatorW")));

        private PrtPrinterInitializeDelegate LimparBufferImpressora => limparBufferImpressora ?? (limparBufferImpressora = (PrtPrinterInitializeDelegate)(bibliotecaImpressora.ChamarMetodo<PrtPrinterInitializeDelegate>("PrtPrinterInitialize") ?? FuncaoNaoEncontrada("PrtPrinterInitialize")));

        private PrtCutPaperDelegate Cortar => cortarPapel ?? (cortarPapel = (PrtCutPaperDelegate)(bibliotecaImpressora.ChamarMetodo<PrtCutPaperDelegate>("PrtCutPaper") ?? FuncaoNaoEncontrada("PrtCutPaper")));

        private PrtPrintBarCodeDelegate ImprimirCodigoBarras => imprimirQRCode ?? (imprimirQRCode = (PrtPrintBarCodeDelegate)(bibliotecaImpressora.ChamarMetodo<PrtPrintBarCodeDelegate>("PrtPrintBarCodeW") ?? FuncaoNaoEncontrada("PrtPrintBarCodeW")));

        private PrtPrintSymbolWDelegate ImprimirSymbol => imprimirSymbol ?? (imprimirSymbol = (PrtPrintSymbolWDelegate)(bibliotecaImpressora.ChamarMetodo<PrtPrintSymbolWDelegate>("PrtPrintSymbolW") ?? FuncaoNaoEncontrada("PrtPrintSymbolW")));

        private PrtPrintImageDelegate ImprimirImagemBitmap => imprimirImagem ?? (imprimirImagem = (PrtPrintImageDelegate)(bibliotecaImpressora.ChamarMetodo<PrtPrintImageDelegate>("PrtPrintImageW") ?? FuncaoNaoEncontrada("PrtPrintImageW")));

        private PrtSetTextLineSpaceDelegate EspacamentoEntreLinhas => espacamentoEntreLinhas ?? (espacamentoEntreLinhas = (PrtSetTextLineSpaceDelegate)(bibliotecaImpressora.ChamarMetodo<PrtSetTextLineSpaceDelegate>("PrtSetTextLineSpace") ?? FuncaoNaoEncontrada("PrtSetTextLineSpace")));

        private PrtSetCharacterSetDelegate SetCodePage => definindoCodePage ?? (definindoCodePage = (PrtSetCharacterSetDelegate)(bibliotecaImpressora.ChamarMetodo<PrtSetCharacterSetDelegate>("PrtSetCharacterSet") ?? FuncaoNaoEncontrada("PrtSetCharacterSet")));

        private PrtSetTextFontDelegate PrtSetTextFont => prtSetTextFont ?? (prtSetTextFont = (PrtSetTextFontDelegate)(bibliotecaImpressora.ChamarMetodo<PrtSetTextFontDelegate>("PrtSetTextFont") ?? FuncaoNaoEncontrada("PrtSetTextFont")));

        /// <summary>
        /// Returns Delegate only so it can stand on the right of ??; it always throws a
        /// BelririxException naming the export and the library path, so a missing function shows up
        /// when a command first needs it, not at construction.
        /// </summary>
        private Delegate FuncaoNaoEncontrada(string nomeFuncao)
        {
            throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraFuncaoNaoEncontradaNaDll(nomeFuncao, bibliotecaImpressora.Caminho));
        }

        public override RespostaComando EscreverTexto(string texto, EstiloFlags? estiloFlags)
        {
            // Text defaults to the double-height flag. Only a single Negrito or Sublinhado value
            // replaces it, so null or any other value, including a combination of flags, keeps
            // TEXT_FONT_DH_MODE.
            var tipoTextoFonte = TEXT_FONT_DH_MODE;
            // Alignment 0 and font size 0 are sent unchanged with every text call; the log text
            // describes alignment 0 as left.
            var centralizado = 0;
            var tamanhoFonte = 0;

            if (estiloFlags.HasValue)
            {
                switch (estiloFlags)
                {
                    case EstiloFlags.Negrito:
                        tipoTextoFonte = TEXT_FONT_EMPHASIZED;
                        break;
                    case EstiloFlags.Sublinhado:
                        tipoTextoFonte = TEXT_FONT_UNDERLINE_MODE;
                        break;
                }
            }

            // The summary is built once and reused for the debug log and the error details, so
            // both always show the same values.
            string parametro = $"Conteudo: {texto}, Alinhamento: Esquerdo, tipoDoTexto: {tipoTextoFonte}, tamanho da fonte: {tamanhoFonte}";
            logger.Debug($"Escrevendo texto. {parametro}");
            // The first call here resolves PrtPrintTextW and throws if the export is absent;
            // otherwise the returned status goes straight to the validator.
            var usortResultado = ImprimirTexto(ponteiroImpressora, texto, centralizado, tipoTextoFonte, tamanhoFonte);

            return validadorRetornoLorvitec.Validar(usortResultado, TipoComando.EscreverTexto, parametro);
        }

        public override RespostaComando CortarPapel()
        {
            var tipoCorte = 0; //Parcial
            var distanciaPapel = 60;
            logger.Debug("Cortando papel");

            // Cut mode 0 and distance 60 go to PrtCutPaper as they are and are repeated in the
            // error details.
            var resultado = Cortar(ponteiroImpressora, tipoCorte, distanciaPapel);

            return validadorRetornoLorvitec.Validar(resultado, TipoComando.CortarPapel, $"Tipo Corte {tipoCorte}, Distancia {distanciaPapel}");
        }

        public override RespostaComando IniciarPorta(string porta)
        {
            // The DLL takes port and speed as one settings string, e.g. "COM3" becomes
            // "COM3,BAUDRATE_115200"; the validator's error details get only the original port
            // name.
            var valorBaudRate = porta + ",BAUDRATE_115200";

            logger.Debug($"Iniciando porta - {valorBaudRate}");
            // Opens the port on the handle set by ConfigurarModeloImpressora; before that call the
            // handle passed here is still zero.
            var usosRetorno = IniciaPorta(ponteiroImpressora, valorBaudRate);

            return validadorRetornoLorvitec.Validar(usosRetorno, TipoComando.IniciarPorta, porta);
        }

        public override RespostaComando FecharPorta()
        {
            logger.Debug("Fechando porta");
            var usosRetorno = FechaPorta(ponteiroImpressora);

            return validadorRetornoLorvitec.Validar(usosRetorno, TipoComando.FecharPorta, string.Empty);
        }

        public override RespostaComando AvancarLinha()
        {
            // A line feed is sent as CRLF text through EscreverTexto with no style. It therefore
            // carries the default double-height attribute and is validated like any other text.
            var conteudo = "\r\n";

            return EscreverTexto(conteudo, null);
        }

        public override RespostaComando ImprimirQrcode(string conteudo, TamanhoQrCode tamanhoQrCode)
        {
            var alinhamento = 1; //Centro
            var altura = 3;
            var largura = 3;
            // Fixed symbol settings: type 103, error level 51, width and height 3 and centre
            // alignment, all passed to PrtPrintSymbolW and echoed in the log and error details.
            var errorCorrection = 51;
            var tipo = 103; //QRCode
            var parametros = $"Tipo {tipo}, Conteudo {conteudo}, Error Correction {errorCorrection}, Largura {largura}, Altura {altura}, Alinhamento {alinhamento} ";

            logger.Debug($"Imprimindo qrcode. {parametros}");
            // A line feed is printed before the symbol. Its RespostaComando is not inspected, so
            // only the symbol call's status is returned.
            AvancarLinha();
            var retorno = ImprimirSymbol(ponteiroImpressora, tipo, conteudo, errorCorrection, largura, altura, alinhamento);
            return validadorRetornoLorvitec.Validar(retorno, TipoComando.ImprimirQrcode, parametros);
        }

        public override RespostaComando ImprimirCodigoDeBarras(string conteudo)
        {
            var code128 = 73;
            // The DLL receives the content with the prefix added by
            // MontarConteudoCodigoBarrasPadraoLorvitec, and the log and error details show that
            // same prefixed string.
            var conteudoFormatado = MontarConteudoCodigoBarrasPadraoLorvitec(conteudo);
            var largura = 2;
            var altura = 60;
            var alinhamento = 1; //Centro
            var posicaoTexoTitulo = 0; //0-Não imprime o conteudo; Outros - Imprime o conteudo
            var parametros = $"Tipo {code128}, Conteudo {conteudoFormatado}, Largura {largura}, Altura {altura}, Alinhamento {alinhamento}, Posição {posicaoTexoTitulo} ";
            logger.Debug($"Imprimindo código de barras code 128. {parametros}");

            var usordRetorno = ImprimirCodigoBarras(ponteiroImpressora, code128, conteudoFormatado, largura, altura, alinhamento, posicaoTexoTitulo);

            return validadorRetornoLorvitec.Validar(usordRetorno, TipoComando.ImprimirCodigoDeBarras, parametros);
        }

        /// <summary>
        /// Prepends the two characters {B to the content, e.g. "12345" becomes "{B12345"; a null
        /// content yields just "{B", since string concatenation treats null as empty.
        /// </summary>
        private string MontarConteudoCodigoBarrasPadraoLorvitec(string conteudo)
        {
            return  "{B" + conteudo;
        }

        public override RespostaComando ConfigurarModeloImpressora()
        {
            // The model name is fixed. The export writes the new handle into ponteiroImpressora by
            // ref, and whatever it writes is kept whatever status comes back.
            var modelo = "i9";

            logger.Debug($"Configurando modelo da impressora {modelo}");
            var resultado = CriarImpressora(ref ponteiroImpressora, modelo);

            return validadorRetornoLorvitec.Validar(resultado, TipoComando.ConfigurarModeloImpressora, $"Modelo {modelo}");
        }

        public override RespostaComando ImprimirImagem(Bitmap bitmap)
        {
            try
            {
                // The bitmap is written to a temporary file because PrtPrintImageW takes an image
                // path, not pixel data.
                var logoContribuinte = logoContribuinteFactory.CriarLogoEmDiretorioTemporario(bitmap);
                var escala = 0; //    0 : Mode Saturate / 1 : Mode Original

                logger.Debug($"Imprimir logo do contribuinte {logoContribuinte}");
                var retorno = ImprimirImagemBitmap(ponteiroImpressora, logoContribuinte, escala);

                var validarRetornoImpressaoImagem = validadorRetornoLorvitec.Validar(retorno, TipoComando.ImprimirImagem, $"Imagem {logoContribuinte}, Escala {escala}");
                // On an error status the method logs it and retries once with a fallback logo
                // built from the executing assembly; a second failure is also only logged.
                if (validarRetornoImpressaoImagem.RespostaComErro())
                {
                    logger.ErrorFormat("Erro ao chamar comando de imprimir imagem. Detalhes {0}", validarRetornoImpressaoImagem.ErroSistemaBelririx);

                    logoContribuinte = logoContribuinteFactory.CriarLogoFalsaEmDiretorioTemporario(Assembly.GetExecutingAssembly());
                    retorno = ImprimirImagemBitmap(ponteiroImpressora, logoContribuinte, escala);
                    validarRetornoImpressaoImagem = validadorRetornoLorvitec.Validar(retorno, TipoComando.ImprimirImagem, logoContribuinte);
                    if (validarRetornoImpressaoImagem.RespostaComErro())
                    {
                        logger.ErrorFormat("Erro ao imprimir logo falsa do contribuinte. Detalhes {0}", validarRetornoImpressaoImagem.ErroSistemaBelririx);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the factory or the DLL calls, including a missing export, is
                // logged here and does not propagate.
                logger.ErrorFormat("Erro ao imprimir logo do contribuinte. Detalhes {0}", ex);
            }
            // Always reports success, so callers never see an image failure in the returned
            // RespostaComando; it appears only in the log.
            return RespostaComando.Sucesso();
        }

        public override RespostaComando DefinirEspacamentoEntreLinhas()
        {
            // Line spacing 30 goes unchanged to PrtSetTextLineSpace and into the error details.
            var espacamento = 30;
            var parametros = $"Espacamento {espacamento}";

            logger.Debug($"Definindo espaçamento entre linhas. {parametros}");
            var retorno = EspacamentoEntreLinhas(ponteiroImpressora, espacamento);

            return validadorRetornoLorvitec.Validar(retorno, TipoComando.DefinirEspacamentoEntreLinhas, parametros);
        }

        public override RespostaComando DefinirCodePage()
        {
            // Code page 1252 is both the argument to PrtSetCharacterSet and the value shown in the
            // error details.
            var tipoCodigo = 1252;
            var parametros = $"Code Page {tipoCodigo}";

            logger.Debug($"Definindo code page. {parametros}");
            var usordRetorno = SetCodePage(ponteiroImpressora, tipoCodigo);

            return validadorRetornoLorvitec.Validar(usordRetorno, TipoComando.DefinirCodePage, parametros);
        }

        public override RespostaComando DefinirTamanhoFonte()
        {
            // Font 1 is the only value sent, and its string form is the whole error detail.
            var fonte = 1;

            logger.Debug("Definindo tamanho da fonte");
            var retornoMetodoImpressora = PrtSetTextFont(ponteiroImpressora, fonte);

            return validadorRetornoLorvitec.Validar(retornoMetodoImpressora, TipoComando.DefinirTamanhoFonte, fonte.ToString());
        }

        /// <summary>
        /// Returns success without calling the DLL, as do RemoverCentralizacao,
        /// ConfigurarTamanhoExtrato, ResetarImpressora, ConfigurarCodigoDeBarras and
        /// DefinirTipoDeProtocolo. Centring is instead sent per call as the alignment argument of
        /// the symbol and barcode exports.
        /// </summary>
        public override RespostaComando Centralizar()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando RemoverCentralizacao()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando ConfigurarTamanhoExtrato(int tamanho)
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando LimparBuffer()
        {
            // Calls PrtPrinterInitialize on the current handle and maps its status like every
            // other command.
            var usordRetorno = LimparBufferImpressora(ponteiroImpressora);

            return validadorRetornoLorvitec.Validar(usordRetorno, TipoComando.LimparBuffer, string.Empty);
        }

        public override RespostaComando ResetarImpressora()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando ConfigurarCodigoDeBarras()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando DefinirTipoDeProtocolo()
        {
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// All exports use cdecl and ANSI marshalling; LPTStr under CharSet.Ansi gives narrow
        /// strings even for functions whose names end in W. Each returns a 32-bit status code read
        /// by ValidadorRetornoLorvitec.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PortCloseDelegate(nint printer);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PortOpenDelegate(nint printer, [MarshalAs(UnmanagedType.LPTStr)] string ioSettings);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrintTextDelegate(nint printer, [MarshalAs(UnmanagedType.LPTStr)] string text, int alignment, int attribute, int textSize);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtCutPaperDelegate(nint printer, int cutMode, int distance);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtPrintBarCodeDelegate(nint handle, int bcType, [In][MarshalAs(UnmanagedType.LPTStr)] string data, int width, int height, int alignment, int hRIPosition);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtPrintImageDelegate(nint handle, [In][MarshalAs(UnmanagedType.LPTStr)] string imagePath, int scaleMode);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtPrintSymbolWDelegate(nint handle, int symbolType, [In][MarshalAs(UnmanagedType.LPTStr)] string symbomData, int errorLevel, int Width, int Height, int Alignment);

        /// <summary>
        /// The export writes the created handle into phandle, which is why this delegate takes it
        /// by ref while all the others take the handle by value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtPrinterCreatorDelegate(ref nint phandle, [MarshalAs(UnmanagedType.LPTStr)] string model);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtPrinterInitializeDelegate(nint printer);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtSetCharacterSetDelegate(nint printer, int CaracterSet);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtSetTextFontDelegate(nint printer, int font);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int PrtSetTextLineSpaceDelegate(nint printer, int lineSpace);
    }
}
