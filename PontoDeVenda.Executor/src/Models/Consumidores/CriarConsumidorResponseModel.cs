/*
 * Returns the id given to a newly created consumer.
 */
namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class CriarConsumidorResponseModel
    {
        public long IdConsumidor { get; set; }
    }
}
