/*
 * Pairs a municipality's numeric code with its display name.
 */
namespace PontoDeVenda.Executor.Models.Localizacao
{
    public class MunicipioModel
    {
        public long Codigo { get; set; }
        public string Nome { get; set; }
    }
}
