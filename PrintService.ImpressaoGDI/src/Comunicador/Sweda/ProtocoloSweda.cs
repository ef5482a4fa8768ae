/*
 * Drives a printer through functions exported by an SI300 library. They are exposed as delegates
 * that the inherited bibliotecaImpressora looks up by name, and each is cached on first use. Most
 * printing wraps content in tag markup and sends it through the single text-printing export;
 * ValidadorRetornoSweda turns the integer result into a RespostaComando. Image printing writes the
 * bitmap to a temporary file and prints it. If that fails, it falls back to a placeholder logo
 * from the executing assembly, and it always reports success. Many base-class commands simply
 * return success without touching the library.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Impressora;

namespace PrintService.ImpressaoGDI.Comunicador.Sweda
{
    public class ProtocoloSweda : ProtocoloBase
    {
        #region Campos
        /// <summary>
        /// Logs a debug trace for each command sent and records the errors that ImprimirImagem
        /// swallows.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public const string NomeDll = "SI300.dll";

        /// <summary>
        /// Creates the temporary image files that ImprimirImagem passes to the library by path.
        /// </summary>
        private readonly LogoContribuinteFactory logoContribuinteFactory;
        private readonly ValidadorRetornoSweda validadorRetornoSweda;

        #endregion

        #region construtores

        /// <summary>
        /// Both helpers are created here rather than passed in. The library comes from the base
        /// class, and no export is looked up until a command first needs it.
        /// </summary>
        public ProtocoloSweda(BibliotecaImpressora bibliotecaImpressora)
            : base(bibliotecaImpressora)
        {
            logoContribuinteFactory = new LogoContribuinteFactory();
            validadorRetornoSweda = new ValidadorRetornoSweda();
        }

        /// <summary>
        /// Each delegate mirrors one export: cdecl calling convention, strings marshalled as ANSI,
        /// and a 32-bit integer result that the validator interprets.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int BuscarPortaVelocidadeDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int CodePageAutomaticoDelegate(string parametro);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int FecharPortaDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int ImprimirImagemDelegate(string pszArqOrigem);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        private delegate int ImprimirTextoDelegate(string texto, int tamanho);

        #endregion

        #region Delegates

        /// <summary>
        /// Backing fields for the lazy properties below; each stays null until its export is first
        /// resolved.
        /// </summary>
        private BuscarPortaVelocidadeDelegate buscarPortaVelocidadeDelegate;
        private FecharPortaDelegate fechaPorta;
        private ImprimirTextoDelegate imprimirTexto;
        private ImprimirImagemDelegate imprimirImagem;
        private CodePageAutomaticoDelegate codePageAutomatico;

        /// <summary>
        /// Resolves the export on first access and keeps it. If ChamarMetodo returns null,
        /// FuncaoNaoEncontrada throws before the assignment, so the field stays null and the next
        /// access tries the lookup again. The other four properties follow the same pattern.
        /// </summary>
        private BuscarPortaVelocidadeDelegate BuscarPortaVelocidade
        {
            get
            {
                return buscarPortaVelocidadeDelegate ??
                       (buscarPortaVelocidadeDelegate =
                        (BuscarPortaVelocidadeDelegate)
                        (bibliotecaImpressora.ChamarMetodo<BuscarPortaVelocidadeDelegate>("SI300_eBuscarPortaVelocidade") ??
                         FuncaoNaoEncontrada("SI300_eBuscarPortaVelocidade")));
            }
        }

        private FecharPortaDelegate FechaPorta
        {
            get
            {
                return fechaPorta ??
                       (fechaPorta =
                        (FecharPortaDelegate)
                        (bibliotecaImpressora.ChamarMetodo<FecharPortaDelegate>("SI300_fecharPorta") ??
                         FuncaoNaoEncontrada("SI300_fecharPorta")));
            }
        }

        private ImprimirTextoDelegate ImprimirTexto
        {
            get
            {
                return imprimirTexto ??
                       (imprimirTexto =
                        (ImprimirTextoDelegate)
                        (bibliotecaImpressora.ChamarMetodo<ImprimirTextoDelegate>("SI300_iImprimirTexto") ??
                         FuncaoNaoEncontrada("SI300_iImprimirTexto")));
            }
        }

        private ImprimirImagemDelegate ImprimirImagemBitmap
        {
            get
            {
                return imprimirImagem ??
                       (imprimirImagem =
                        (ImprimirImagemDelegate)
                        (bibliotecaImpressora.ChamarMetodo<ImprimirImagemDelegate>("SI300_iImprimirImagem") ??
                         FuncaoNaoEncontrada("SI300_iImprimirImagem")));
            }
        }

        private CodePageAutomaticoDelegate CodePageAutomatico
        {
            get
            {
                return codePageAutomatico ??
                       (codePageAutomatico =
                        (CodePageAutomaticoDelegate)
                        (bibliotecaImpressora.ChamarMetodo<CodePageAutomaticoDelegate>("SI300_regCodePageAutomatico") ??
                         FuncaoNaoEncontrada("SI300_regCodePageAutomatico")));
            }
        }

        /// <summary>
        /// This never returns. The Delegate return type only lets it sit on the right of the ?? in
        /// the property getters, so a missing export throws a BelririxException naming the function
        /// and the library path.
        /// </summary>
        private Delegate FuncaoNaoEncontrada(string nomeFuncao)
        {
            throw new BelririxException(
                ErroBelririxCommonsFactory.IntegracaoImpressoraFuncaoNaoEncontradaNaDll(nomeFuncao,
                                                                                        bibliotecaImpressora.Caminho));
        }
        #endregion Delegates

        #region Métodos

        /// <summary>
        /// The text is wrapped in c tags before sending; for example, "Total" goes out as
        /// "&lt;c&gt;Total&lt;/c&gt;".
        /// </summary>
        public override RespostaComando EscreverTexto(string texto, EstiloFlags? estiloFlags)
        {
            string textoFormatado = "<c>" + texto + "</c>";
            return ExecutarComando(textoFormatado, TipoComando.EscreverTexto);
        }

        /// <summary>
        /// Shared path for every markup-based command. It logs the command and payload, sends the
        /// string with 0 as the second argument, and validates the result against tipoComando so
        /// that any error names the right command.
        /// </summary>
        private RespostaComando ExecutarComando(string texto, TipoComando tipoComando)
        {
            logger.DebugFormat("Comando {0} - Imprimindo texto {1}", tipoComando, texto);
            int resultado = ImprimirTexto(texto, 0);
            return validadorRetornoSweda.Validar(resultado, tipoComando);
        }

        /// <summary>
        /// Cutting is requested by sending a tag string through the text export, not through a
        /// dedicated cut function.
        /// </summary>
        public override RespostaComando CortarPapel()
        {
            const string tipoCorte = "<gui>T</gui>";
            return ExecutarComando(tipoCorte, TipoComando.CortarPapel);
        }

        public override RespostaComando FecharPorta()
        {
            logger.DebugFormat("Comando {0} - Fechando porta", TipoComando.FecharPorta);
            int resultado = FechaPorta();
            return validadorRetornoSweda.Validar(resultado, TipoComando.FecharPorta);
        }

        /// <summary>
        /// A line feed is sent as a plain CR LF pair through the text export.
        /// </summary>
        public override RespostaComando AvancarLinha()
        {
            const string valorAvancarLinha = "\r\n";
            return ExecutarComando(valorAvancarLinha, TipoComando.AvancarLinha);
        }

        /// <summary>
        /// Two line feeds go out first and their results are discarded, so a failure there does not
        /// stop the QR code. The content is then wrapped in centering and qrcode tags; for example,
        /// "abc" becomes "&lt;ce&gt;&lt;qrcode&gt;abc&lt;/qrcode&gt;&lt;/ce&gt;".
        /// </summary>
        public override RespostaComando ImprimirQrcode(string conteudo, TamanhoQrCode tamanhoQrCode)
        {
            MargemDeSeguracaoDoQRCode();
            string texto = "<ce><qrcode>" + conteudo + "</qrcode></ce>";
            return ExecutarComando(texto, TipoComando.ImprimirQrcode);
        }

        private void MargemDeSeguracaoDoQRCode()
        {
            AvancarLinha();
            AvancarLinha();
        }

        /// <summary>
        /// The bar height tag comes before the centered Code 128 block in one string; for example,
        /// "789" becomes
        /// "&lt;altbarras&gt;100&lt;/altbarras&gt;&lt;ce&gt;&lt;code128&gt;789&lt;/code128&gt;&lt;/ce&gt;".
        /// </summary>
        public override RespostaComando ImprimirCodigoDeBarras(string conteudo)
        {
            const string alturaBarras = "100";
            string texto = "<altbarras>" + alturaBarras + "</altbarras>" + "<ce><code128>" + conteudo + "</code128></ce>";
            return ExecutarComando(texto, TipoComando.ImprimirCodigoDeBarras);
        }

        /// <summary>
        /// Calls the port-and-speed lookup export and validates its result as IniciarPorta, so a
        /// return of 0 is reported as a failure to open the communication port.
        /// </summary>
        public override RespostaComando ConfigurarModeloImpressora()
        {
            logger.DebugFormat("Comando {0} - Iniciando comunicação com a impressora", TipoComando.IniciarPorta);
            int resultado = BuscarPortaVelocidade();
            return validadorRetornoSweda.Validar(resultado, TipoComando.IniciarPorta);
        }

        public override RespostaComando ImprimirImagem(Bitmap bitmap)
        {
            try
            {
                // The library takes a file path rather than a bitmap, so the image is first saved
                // to a temporary file.
                string caminhoTemporarioLogo = logoContribuinteFactory.CriarLogoEmDiretorioTemporario(bitmap);
                logger.Debug("Imprimir logo do contribuinte " + caminhoTemporarioLogo);
                int resultado = ImprimirImagemBitmap(caminhoTemporarioLogo);
                RespostaComando respostaComando = validadorRetornoSweda.ValidarRetornoImprimirImagem(resultado, caminhoTemporarioLogo);
                // On any error result, a placeholder logo embedded in the executing assembly is
                // written out and printed instead; a second failure is only logged.
                if (respostaComando.RespostaComErro())
                {
                    logger.ErrorFormat("Erro ao chamar comando de imprimir imagem. Detalhes {0}", respostaComando.ErroSistemaBelririx);
                    caminhoTemporarioLogo =
                        logoContribuinteFactory.CriarLogoFalsaEmDiretorioTemporario(Assembly.GetExecutingAssembly());
                    resultado = ImprimirImagemBitmap(caminhoTemporarioLogo);
                    respostaComando = validadorRetornoSweda.ValidarRetornoImprimirImagem(resultado, caminhoTemporarioLogo);
                    if (respostaComando.RespostaComErro())
                    {
                        logger.ErrorFormat("Erro ao imprimir logo falsa do contribuinte. Detalhes {0}", respostaComando.ErroSistemaBelririx);
                    }
                }
                // Line spacing is set after the image whether or not it printed, and the result of
                // that call is discarded.
                DefinirEspacamentoEntreLinhas();
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed here, including the one
                // FuncaoNaoEncontrada throws when an export is missing.
                logger.ErrorFormat("Erro ao imprimir logo do contribuinte. Detalhes {0}", e);
            }
            // The caller always sees success, so image failures show up only in the log.
            return RespostaComando.Sucesso();
        }

        /// <summary>
        /// Define a página de código
        /// </summary>
        /// <remarks>
        /// Caso não tenha essa definição, acontece algumas diferenças no Totem ＳＡＴ　ＤＦ e acontece algum
        /// comportamento indesejado, como letras com simbolos indesejados, caracteres de 2 bytes quebrados.
        /// </remarks>
        public override RespostaComando DefinirCodePage()
        {
            const string codPagina = "1"; //Código de página da página 850.
            // The code page goes to its own export rather than as markup, and the result is
            // validated as DefinirCodePage.
            int resultado = CodePageAutomatico(codPagina);
            return validadorRetornoSweda.Validar(resultado, TipoComando.DefinirCodePage);
        }

        /// <summary>
        /// Define o espaçamento vertical entre linhas para 20.
        /// </summary>
        /// <remarks>
        /// Caso não faça essa chamassão, é adicionado um espaçamento físico vertical adicional, fazendo com que o qrcode fique
        /// estranho.
        /// </remarks>
        public override RespostaComando DefinirEspacamentoEntreLinhas()
        {
            // Spacing is sent as markup through the text export, like the other formatting
            // commands.
            const string espacamentoLinhas = "<cespl>20</cespl>";
            return ExecutarComando(espacamentoLinhas, TipoComando.DefinirEspacamentoEntreLinhas);
        }

        /// <summary>
        /// This and the overrides below return success without calling the library, so base-class
        /// sequences that call them carry on unchanged.
        /// </summary>
        public override RespostaComando IniciarPorta(string porta)
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando LimparBuffer()
        {
            return RespostaComando.Sucesso();
        }

        public override RespostaComando DefinirTamanhoFonte()
        {
            return RespostaComando.Sucesso();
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

        #endregion
    }
}
