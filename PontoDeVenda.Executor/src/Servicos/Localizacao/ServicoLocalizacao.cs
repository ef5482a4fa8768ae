/*
 * Supplies location lookups: the municipalities of one state and the list of countries. Each is
 * read from the location repository and copied into code-and-name models.
 */
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Executor.Models.Localizacao;
using System.Linq;

namespace PontoDeVenda.Executor.Servicos.Localizacao
{
    public class ServicoLocalizacao
    {
        private readonly IRepositorioLocalizacao repositorio;

        public ServicoLocalizacao(IRepositorioLocalizacao repositorio)
        {
            this.repositorio = repositorio;
        }

        public BuscarMunicipiosResponseModel BuscarMunicipios(BuscarMunicipiosRequestModel request)
        {
            // EstadoEnum must be set, or .Value throws InvalidOperationException. Municipalities
            // are returned as an array, while countries below come back as a list.
            var municipios = repositorio.BuscarMunicipiosDoEstado(request.EstadoEnum.Value);

            return new BuscarMunicipiosResponseModel()
            {
                Municipios = municipios
                    .Select(m => new MunicipioModel()
                    {
                        Nome = m.Nome,
                        Codigo = m.Codigo
                    })
                    .ToArray()
            };
        }

        public BuscarPaisesResponseModel BuscarPaises()
        {
            var paises = this.repositorio.BuscarPaises();

            return new BuscarPaisesResponseModel()
            {
                Paises = paises
                    .Select(p => new PaisModel()
                    {
                        Codigo = p.Codigo,
                        Nome = p.Nome
                    }).ToList()
            };
        }
    }
}
