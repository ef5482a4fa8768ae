/*
 * Holds agent settings: an optional series number and the receipt printer configuration.
 */
namespace PontoDeVenda.Executor.Models.Configuracao
{
    using global::PontoDeVenda.Executor.Models.ListaVendas;    

    public class ConfiguracaoAgenteRequestModel
    {
        public int? Serie { get; set; }
        
        public ImpressaoCupomFiscalModel Impressora { get; set; }
    }
}
