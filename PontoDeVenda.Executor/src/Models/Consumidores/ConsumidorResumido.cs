/*
 * A short consumer entry with id, name and document, used as the item type in consumer search
 * results.
 */
namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class ConsumidorResumido
    {
        public long Id { get; set; }

        public string Nome { get; set; }

        public string Documento { get; set; }
    }
}
