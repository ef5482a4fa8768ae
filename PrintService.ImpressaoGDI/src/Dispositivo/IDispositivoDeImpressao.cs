using PrintService.Dominio.Configuracao;
using PrintService.ImpressaoGDI.Formatador;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    /// <summary>
    /// Representa o contrato para um dispositivo de impressão
    /// </summary>
    public interface IDispositivoDeImpressao
    {
        /// <summary>
        /// Função que retorna o padrão de impressora solicitado
        /// </summary>
        /// <param name="qtdeCaracteresPorLinha">Quantidade de caracteres que serão impressos por linha</param>
        /// <typeparam name="TDadosImpressao">Ojb. T no formato de classe. No momento de obter pode ser informada</typeparam>
        /// <returns>Retorna o objeto criado mediante as configurações informadas</returns>
        GeradorDocumentoImpressaoCupomBase<TDadosImpressao> ObterImpressora<TDadosImpressao>(
            int qtdeCaracteresPorLinha)
            where TDadosImpressao : IDadosImpressaoCupom;
    }
}
