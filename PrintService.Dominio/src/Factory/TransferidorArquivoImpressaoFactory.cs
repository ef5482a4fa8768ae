/*
 * Supplies the ITransferidorArquivo that downloads and deletes print files. Each call returns a
 * new TransferidorArquivoImpressaoGalnovan bound to the given address, which later puts file paths
 * under "/impressos/".
 */
using PrintService.Dominio.Interfaces;

namespace PrintService.Dominio.Factory
{
    /// <summary>
    /// Essa classe-factoty é responsável por criar o transferidor de aquivos, que atua tanto em local físico, virtual ou remoto,
    /// na qual tem a finalidade de carregar os arquivos que são necessários para impressão.
    /// </summary>
    public class TransferidorArquivoImpressaoFactory : ITransferidorArquivoImpressaoFactory
    {
        /// <summary>
        /// Essa factory se baseia no endereço do repositório remoto para poder criar o transferidor com base no Ftp dele.
        /// </summary>
        /// <param name="endereco">Endereço do repositório remoto, onde se encontra o arquivo a ser impresso.</param>
        /// <returns>Retorna o transferidor do repositório remoto.</returns>
        public ITransferidorArquivo ObterTransferidorArquivoImpressaoGalnovan(string endereco)
        {
            // The address is not checked. A null or empty value gives server paths such as
            // "/impressos//arquivo.pdf" when files are transferred.
            return new TransferidorArquivoImpressaoGalnovan(endereco);
        }
    }
}         
