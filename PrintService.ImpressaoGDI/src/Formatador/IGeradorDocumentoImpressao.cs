using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Dispositivo;

namespace PrintService.ImpressaoGDI.Formatador
{
    /// <summary>
    /// Interface que trabalha na internação para informar que o formatador permitido somente deve impactar em 
    /// informar algo para impressão da impressora, interna do sistema, qualquer outra implementação de 
    /// impressão por terceiros está proibida
    /// </summary>
    /// <typeparam name="TDadosImpressao">Type contendo os dados da classe que será utilizada para impressão</typeparam>
    interface IGeradorDocumentoImpressao<in TDadosImpressao> where TDadosImpressao : IDadosImpressaoCupom
    {
        /// <summary>
        /// Gerar os dados de impressão baseado na config da IImpressoraCupomConfiguracao
        /// </summary>
        /// <param name="dadosImpressao">T contendo os dados para impressão</param>
        /// <returns>Retorna os dados da impressão caso teve sucesso</returns>
        /// <exception cref="QrCodeNaoSuportadoException">Este método foi lançado caso a impressora não suporte QrCode</exception>
        /// <exception cref="CodigoBarraNaoSuportadoException">Este método foi lançado caso a impressora não suporte código de barras</exception>
        EntidadeImpressao GerarDocumentoParaImpressao(TDadosImpressao dadosImpressao);
    }
}
