using System.Collections.Generic;

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// The brands offered for choice. No brand list is shipped with this code, so only "Outros"
    /// is offered and the brand and model are typed in.
    /// </summary>
    internal class ListaImpressoras : IListaImpressoras
    {
        public IList<ImpressoraMarca> BuscarImpressoras()
        {
            return new List<ImpressoraMarca>
            {
                new ImpressoraMarca
                {
                    Id = (int)ImpressoraMarcaModelo.Outros,
                    Nome = "Outros",
                    Modelos = new List<ImpressoraModelo> { new ImpressoraModelo { Id = (int)ImpressoraMarcaModelo.Outros, Nome = "Outros" } }
                }
            };
        }
    }
}
