/*
 * Builds the fixed test page that shows printing works: one ObjetoImpressao holding a single
 * PaginaImpressao with seven bold Helvetica text lines. The second overload calls the first one,
 * then sets the target folder and adds a logo image to that same first page. It therefore relies
 * on the first overload always creating exactly one page. The Y values fall from 780 to 590 in the
 * order the lines are added.
 */
using System;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.Factory
{
    /// <summary>
    /// Responsável pela criação de alguns tipos de objetos de impressão que podem ser utilizados na engrenagem do serviço
    /// de impressão, que seria por exemplo a página de teste.
    /// </summary>
    public class ObjetoImpressaoFactory
    {
        /// <summary>
        /// Left X of the two 18-point title lines. The 12-point body lines and the logo use
        /// TAMANHO_X_INFO instead, so the titles start further right than the body.
        /// </summary>
        private const float TAMANHO_X_BASE = 120;
        private const float TAMANHO_X_INFO = 30;
        /// <summary>
        /// The pattern puts the time before the date: hours, minutes and seconds, then day, month
        /// and four-digit year.
        /// </summary>
        private const string FORMATO_DATA_DD_MM_YYYY_HH_MM = "HH:mm:ss dd/MM/yyyy";

        /// <summary>
        /// Criar um objeto de impressão da página de teste.
        /// </summary>
        /// <param name="tipoOperacao">Operação que será utilizada.</param>
        /// <returns>Retornar um objeto válido de impressão.</returns>
        public ObjetoImpressao CriarObjetoImpressaoPaginaTeste(TipoOperacao tipoOperacao)
        {
            // The identifier and file name are fixed, so every test page differs only in its
            // operation type, the time and the machine name.
            var objImpressao = new ObjetoImpressao(tipoOperacao, "ID_TESTE_PRINT_SERVICE", "PaginaTeste.pdf");
            var pagina = new PaginaImpressao();
            var factory = new InformacaoImpressaoFactory();
            var texto = factory.CriarElementoTexto("Print Service", TAMANHO_X_BASE, 780);
            texto.SetarTamanhoFonte(18);
            texto.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            var texto1 = factory.CriarElementoTexto("Página Teste de Impressão", TAMANHO_X_BASE, 760);
            texto1.SetarTamanhoFonte(18);
            texto1.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            var texto2 = factory.CriarElementoTexto("Parabéns!", TAMANHO_X_INFO, 700);
            texto2.SetarTamanhoFonte(12);
            texto2.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            var texto3 = factory.CriarElementoTexto("Se você pode ler este texto, você conseguiu configurar o Print Service com sucesso!", TAMANHO_X_INFO, 680);
            texto3.SetarTamanhoFonte(12);
            texto3.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            // DateTime.Now is read when the page is built, so the sheet shows when the object was
            // created, not when it was printed.
            var texto4 = factory.CriarElementoTexto(string.Format("Hora de envio: {0}.", DateTime.Now.ToString(FORMATO_DATA_DD_MM_YYYY_HH_MM)), TAMANHO_X_INFO, 650);
            texto4.SetarTamanhoFonte(12);
            texto4.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            // Environment.MachineName lets the printed sheet show which computer produced it.
            var texto5 = factory.CriarElementoTexto(string.Format("Nome do Computador: {0}.", Environment.MachineName), TAMANHO_X_INFO, 620);
            texto5.SetarTamanhoFonte(12);
            texto5.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            var texto6 = factory.CriarElementoTexto("Este é o final da página de teste.", TAMANHO_X_INFO, 590);
            texto6.SetarTamanhoFonte(12);
            texto6.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            // Items are added top line first, in the same order as the falling Y values from 780
            // down to 590.
            pagina.AdicionarInformacaoImpressao(texto);
            pagina.AdicionarInformacaoImpressao(texto1);
            pagina.AdicionarInformacaoImpressao(texto2);
            pagina.AdicionarInformacaoImpressao(texto3);
            pagina.AdicionarInformacaoImpressao(texto4);
            pagina.AdicionarInformacaoImpressao(texto5);
            pagina.AdicionarInformacaoImpressao(texto6);
            objImpressao.AdicionarPaginaImpressao(pagina);
            return objImpressao;
        }

        /// <summary>
        /// Criar um objeto de impressão da página de teste, mais um objeto de informação
        /// para que seja impressa um determinado logo na página.
        /// </summary>
        /// <param name="tipoOperacao">Operação que será utilizada.</param>
        /// <param name="pastaDestino">Pasta de destino.</param>
        /// <param name="logo">Logo que será impressa na página.</param>
        /// <returns>Retornar um objeto válido de impressão.</returns>
        public ObjetoImpressao CriarObjetoImpressaoPaginaTeste(TipoOperacao tipoOperacao, string pastaDestino, byte[] logo)
        {
            // The plain test page is built first, so the logo joins the seven text lines on the
            // same page rather than starting a new one.
            var objImpressao = CriarObjetoImpressaoPaginaTeste(tipoOperacao);
            objImpressao.SetarPastaDestino(pastaDestino);
            var factory = new InformacaoImpressaoFactory();
            // The logo sits at X 30 and Y 800, above the 780 title line. Both size arguments are
            // 60.
            var informacaoImpressao = factory.CriarElementoImagem(logo, TAMANHO_X_INFO, 800, 60, 60);
            // Index 0 always exists here, because the first overload adds exactly one page.
            objImpressao.PaginaImpressao[0].AdicionarInformacaoImpressao(informacaoImpressao);
            return objImpressao;
        }
    }
}
