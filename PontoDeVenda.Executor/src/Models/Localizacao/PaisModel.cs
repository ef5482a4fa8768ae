/*
 * Pairs a country's numeric code with its display name.
 */
namespace PontoDeVenda.Executor.Models.Localizacao
{
    public class PaisModel
    {
        public long Codigo { get; set; }
        public string Nome { get; set; }
    }
}
