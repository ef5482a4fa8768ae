/*
 * A paged consumer search that adds a free-text Filtro to the base paged request model.
 */
namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class BuscarConsumidoresRequestModel : BuscaPaginadaRequestModel
    {
        public string Filtro { get; set; }
    }
}
