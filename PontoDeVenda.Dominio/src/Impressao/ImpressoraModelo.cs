/*
 * Plain id and name pair for a printer model, with no mapping or behaviour of its own.
 */
namespace PontoDeVenda.Dominio.Impressao
{
    public class ImpressoraModelo
    {
        public int Id { get; set; }

        public string Nome { get; set; }
    }
}
