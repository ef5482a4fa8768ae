/*
 * Lists the print files waiting in one remote FTP folder and keeps the last listing. The folder is
 * "/impressos/" followed by the address given to the constructor. Each read of
 * TemArquivosDisponiveis asks FTPGalnovan for a new listing and replaces the shared list. Arquivos
 * and Count only read that list, so they stay empty, or keep an old listing, until the property
 * has been read again.
 */
using System.Collections.Generic;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.Servico;

namespace PrintService.Dominio
{
    /// <summary>
    /// Artefato criado para servir de base para se comunicar com o local onde estão 
    /// os artefatos para impressão, que pode ser local (Física ou Virtual) ou remoto (por enquanto, o único caso de remoto é o usado pelo Galnovan).
    /// </summary>
    public class ArtefatosImpressaoGalnovan : ILocalRemoto
    {
        /// <summary>
        /// Root folder on the server. With an address such as "loja1", the listed folder becomes
        /// "/impressos/loja1".
        /// </summary>
        private const string CAMINHO_PADRAO_IMPRESSOS = "/impressos";

        private readonly string endereco;
        private readonly FTPGalnovan ftpGalnovan;
        /// <summary>
        /// Only TemArquivosDisponiveis fills this list. Arquivos hands out this same list object,
        /// so callers see every later refresh and can also change its contents.
        /// </summary>
        private readonly List<string> arquivos = new List<string>();

        /// <summary>
        /// Para instanciar um artefato remoto do Galnovan temos que passar o endereço do repositório.
        /// </summary>
        /// <param name="endereco">Endereço repositório dos templates que são utilizados pelo sistema.</param>
        public ArtefatosImpressaoGalnovan(string endereco)
        {
            this.endereco = endereco;
            arquivos = new List<string>();
            ftpGalnovan = new FTPGalnovan();
        }

        /// <summary>
        /// O retorno determina se existe arquivos no local remoto da Galnovan.
        /// </summary>        
        public bool TemArquivosDisponiveis
        {
            get
            {
                // The list is cleared first so names from an earlier listing do not mix with the
                // new one. If the FTP call throws, the list is left empty.
                arquivos.Clear();
                arquivos.AddRange(ftpGalnovan.ListarArquivos(string.Format("{0}/{1}", CAMINHO_PADRAO_IMPRESSOS, endereco)));
                return arquivos.Count > 0;
            }
        }

        /// <summary>
        /// Essa propriedade faz a indexação de todos os arquivos que se encontram em uma pasta remota.
        /// </summary>
        public IList<string> Arquivos
        {
            get { return arquivos; }
        }

        /// <summary>
        /// Essa propriedade retorna a quantidade de arquivos em uma pasta remota.
        /// </summary>
        public int Count
        {
            get { return arquivos.Count; }
        }
    }    
}
