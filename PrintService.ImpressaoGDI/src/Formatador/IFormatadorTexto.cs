using System.Drawing;
using System.Drawing.Printing;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.ImpressaoGDI.MidiaImpressao;
using static PrintService.ImpressaoGDI.MidiaImpressao.EventoImpressao;

namespace PrintService.ImpressaoGDI.Formatador
{
    /// <summary>
    /// Representa o contrato necessário para a formatação de qualquer texto
    /// </summary>
    public interface IFormatadorTexto
    {
        /// <summary>
        /// Quando a mídia de impressão criar uma nova página
        /// </summary>
        NewPageHandler OnNewPage { get; set; }

        /// <summary>
        /// Adiciona um texto centralizado
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        IFormatadorTexto TextoCentralizado(string texto);

        /// <summary>
        /// Adiciona texto a esquerda
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        IFormatadorTexto TextoEsquerda(string texto);

        /// <summary>
        /// Adiciona texto a direita
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        IFormatadorTexto TextoDireita(string texto);

        /// <summary>
        /// Adiciona texto no formato negrito
        /// </summary>
        /// <param name="texto">Texto a ser adicionado</param>
        IFormatadorTexto TextoNegrito(string texto);

        /// <summary>
        /// Imprime um gráfico
        /// </summary>
        /// <param name="imagem">Imagem a ser impressa</param>
        IFormatadorTexto Grafico(Bitmap imagem);

        /// <summary>
        /// Imprimir um QRCode
        /// </summary>
        /// <param name="conteudoQrCode">Conteúdo que será utilizado para a geração do QR Code</param>
        /// <param name="tamanhoQrCode">Tamanho do QRCode a ser impresso</param>
        IFormatadorTexto ImprimirQrCode(string conteudoQrCode, TamanhoQrCode tamanhoQrCode);

        /// <summary>
        /// Imprimir um código de barras
        /// </summary>
        /// <param name="conteudo">Conteúdo do código de barras</param>
        IFormatadorTexto ImprimirCodigoDeBarras(string conteudo);

        /// <summary>
        /// Imprime uma linha na horizontal, para separar os trechos em específico
        /// </summary>
        IFormatadorTexto LinhaHorizontal();

        /// <summary>
        /// Caso tenha algum conteúdo anterior esperando para ser impresso, quebra a linha para a próxima impressão ser feita nessa nova linha
        /// também avança uma linha a cada chamada
        /// </summary>
        IFormatadorTexto AvancarLinha();

        /// <summary>
        /// Imprime um texto baseado nas CelulasImpressao passadas como parametro "dinamico"
        /// </summary>
        /// <param name="celulasImpressaoGdi">Célula que contem informações para impressão</param>
        IFormatadorTexto ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi);

        /// <summary>
        /// Se é para reter a linha e enviar os dados da próxima impressão para próxima linha
        /// </summary>
        IFormatadorTexto ReterLinha();

        /// <summary>
        /// Liberar as linhas que estavam retidas, para poder imprimir na próxima linha
        /// </summary>
        void LiberarLinha();

        /// <summary>
        /// Inicializa o formatador, isso serve para configurar as variaveis no formatador
        /// </summary>
        /// <param name="identificacaoDocumentoSendoImpresso">Id do documento que esta sendo impresso</param>
        /// <param name="copiasAdiconais">
        /// Copias adiconais da impressão, um valor 0 ou menor que isso, significa
        /// que o serviço não vai adicionar nenhum conteúdo a mais
        /// </param>
        void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdiconais = 0);
    }

    /// <summary>
    /// Printer-side formatter contract. It adds a closing step and a way to get the finished
    /// document on top of IFormatadorTexto. Per their own docs, Inicializar sets up the formatter's
    /// variables and Finalizar closes the current page only if something was printed on it. So a
    /// caller runs Inicializar, then the text calls, then Finalizar, before asking for the
    /// document. ObterDocumentoImpressao returns an EntidadeImpressao, not raw bytes, even though
    /// its own doc speaks of a byte array.
    /// </summary>
    public interface IFormatadorTextoParaImpressora : IFormatadorTexto
    {
        /// <summary>
        /// Finalizar a impressão, encerrando a "PaginaAtual" caso exista algum dado
        /// que tenha sido impresso
        /// </summary>
        void Finalizar();

        /// <summary>
        /// Obter o documento em bytes para o serviço poder impirmir
        /// </summary>
        /// <returns>Array de bytes do documento gerado</returns>
        EntidadeImpressao ObterDocumentoImpressao();
    }

    /// <summary>
    /// PDF-side formatter contract. Unlike the printer variant it declares no Finalizar, so any
    /// closing of the current page is left to the implementation.
    /// </summary>
    public interface IFormatadorTextoParaPDF:IFormatadorTexto
    {
        /// <summary>
        /// Returns the generated PDF as a byte array. The contract says nothing about when it may
        /// be called or whether a second call gives the same bytes.
        /// </summary>
        byte[] ObterPDF();
    }
}
