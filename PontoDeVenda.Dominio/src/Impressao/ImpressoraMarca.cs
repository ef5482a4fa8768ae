using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// A printer brand offered for choice, with its models.
    /// </summary>
    public class ImpressoraMarca
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public IList<ImpressoraModelo> Modelos { get; set; }
    }
}
