/*
 * Creates the ILocalRemoto that finds files to print. It always builds a new
 * ArtefatosImpressaoGalnovan for the given address, so callers never share a listing with each
 * other.
 */
using PrintService.Dominio.Interfaces;

namespace PrintService.Dominio.Factory
{
    /// <summary>
    /// Essa factory deve ser responsável por criar o objeto do repositório remoto, ou seja a fonte onde estão os arquivos a serem impressos.
    /// </summary>
    public class LocalRemotoFactory : ILocalRemotoFactory
    {
        /// <summary>
        /// Criar um objeto de representação do repositório remoto da Galnovan.
        /// </summary>
        /// <param name="endereco">Endereço, onde se encontra o repositório Galnovan.</param>
        /// <returns>Objeto de artefatos da Galnovan.</returns>
        public ILocalRemoto ObterArtefatosImpressaoGalnovan(string endereco)
        {
            return new ArtefatosImpressaoGalnovan(endereco);
        }
    }
}
