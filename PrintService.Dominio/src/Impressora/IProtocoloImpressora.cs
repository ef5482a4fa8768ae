/*
 * Contract for driving a printer through a manufacturer's library. CarregarDLL loads the library,
 * and every other member sends one command and reports the outcome as a RespostaComando. Each Acao
 * of an InformacaoImpressaoDLL has a same-named member here with matching parameters, and
 * TipoComando names each command.
 */
using System.Drawing;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.Dominio.Impressora
{
    public interface IProtocoloImpressora
    {
        /// <summary>
        /// Returns nothing, so a failure to load can surface only as an exception.
        /// </summary>
        void CarregarDLL();

        RespostaComando EscreverTexto(string texto, EstiloFlags? estiloFlags);

        RespostaComando CortarPapel();

        RespostaComando IniciarPorta(string porta);

        RespostaComando FecharPorta();

        RespostaComando AvancarLinha();

        RespostaComando ImprimirQrcode(string conteudo, TamanhoQrCode tamanhoQrCode);

        RespostaComando ImprimirCodigoDeBarras(string conteudo);

        RespostaComando Centralizar();

        RespostaComando RemoverCentralizacao();

        RespostaComando ConfigurarModeloImpressora();

        RespostaComando ConfigurarTamanhoExtrato(int tamanho);

        RespostaComando ImprimirImagem(Bitmap bitmap);

        RespostaComando LimparBuffer();

        RespostaComando DefinirEspacamentoEntreLinhas();

        RespostaComando DefinirCodePage();

        RespostaComando DefinirTamanhoFonte();

        RespostaComando ResetarImpressora();

        RespostaComando ConfigurarCodigoDeBarras();

        RespostaComando DefinirTipoDeProtocolo();
    }
}
