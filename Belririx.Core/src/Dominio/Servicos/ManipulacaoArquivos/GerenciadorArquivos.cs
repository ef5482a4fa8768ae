using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class GerenciadorArquivos : IGerenciadorArquivos
    {
        private readonly ICriadorDiretorio criadorDiretorio;
        private readonly ILeitorEscritorXml leitorEscritorXml;
        private readonly IVerificadorArquivoEmUso verificadorArquivoEmUso;
        private readonly IMovedorArquivo movedorArquivo;
        private readonly ISalvadorArquivo salvadorArquivo;

        public GerenciadorArquivos(ICriadorDiretorio criadorDiretorio,
                                          ILeitorEscritorXml leitorEscritorXml,
                                          IVerificadorArquivoEmUso verificadorArquivoEmUso,
                                          IMovedorArquivo movedorArquivo,
                                          ISalvadorArquivo salvadorArquivo)
        {
            this.criadorDiretorio = criadorDiretorio;
            this.leitorEscritorXml = leitorEscritorXml;
            this.verificadorArquivoEmUso = verificadorArquivoEmUso;
            this.movedorArquivo = movedorArquivo;
            this.salvadorArquivo = salvadorArquivo;
        }

        #region Métodos de Salvar
        /// <summary>
        /// Salva os dados em um arquivo.
        /// Caso o caminho de destino já exista, é gerado um novo nome de arquivo.
        /// Caso o caminho de destino não exista, o método criará todos os diretórios (de forma recursiva) e o arquivo no final.
        /// </summary>
        /// <param name="caminhoDestino">Caminho destino</param>
        /// <param name="conteudo">Conteúdo do documento.</param>
        /// <returns>Retorna o caminho do arquivo salvo</returns>
        public virtual string Salvar(string caminhoDestino, byte[] conteudo)
        {
            // Delegates to the injected saver; the rename-or-create behaviour in the summary
            // belongs to that implementation.
            return salvadorArquivo.Salvar(caminhoDestino, conteudo);
        }

        /// <summary>
        /// Cria um diretorio onde toda a estrutura das pastas pai será criado
        /// </summary>
        /// <param name="path">Caminho do diretorio</param>
        public void CriarDiretorioSeNaoExistir(string path)
        {
            criadorDiretorio.CriarSeNaoExistir(path);
        }

        /// <summary>
        /// Cria um diretório em uma estrutura de arvore a partir de um diretório base e da data do dia.
        /// A estrutura escolhida foi de dividir os arquivos primeiramente por Ano, depois por Mês e por Dia.
        /// Ex.: diretório_base/2013/01/01
        /// </summary>
        /// <param name="diretorioBase">Diretório base</param>
        /// <returns>Retorna o caminho todo, com o diretório criado</returns>
        public string CriarDiretorioEmEstruturaArvore(string diretorioBase)
        {
            // Uses local time, so the day folder follows the machine's clock and time zone.
            return criadorDiretorio.CriarEmEstruturaArvore(diretorioBase, DateTime.Now);
        }

        /// <summary>
        /// Cria um diretório em uma estrutura de arvore a partir de um diretório base e de uma data.
        /// A estrutura escolhida foi de dividir os arquivos primeiramente por Ano, depois por Mês e por Dia.
        /// Ex.: diretório_base/2013/01/01
        /// </summary>
        /// <param name="diretorioBase">Diretório base</param>
        /// <param name="data">Data que será utilizada para a criação do diretório</param>
        /// <returns>Retorna o caminho todo, com o diretório criado</returns>
        public string CriarDiretorioEmEstruturaArvore(string diretorioBase, DateTime data)
        {
            return criadorDiretorio.CriarEmEstruturaArvore(diretorioBase, data);
        }

        /// <summary>
        /// Informa se um arquivo está ou não em uso, bloqueado pelo sistema
        /// </summary>
        /// <param name="pathArquivo">Caminho completo do arquivo</param>
        /// <returns>FALSE caso não esteja em uso e TRUE caso esteja em uso</returns>
        public bool ArquivoEmUso(string pathArquivo)
        {
            return verificadorArquivoEmUso.ArquivoEmUso(pathArquivo);
        }

        /// <summary>
        /// Salva um XML em uma estrutura de pastas hierarquica (Ano/Mês/Dia)
        /// </summary>
        /// <param name="xmlDocument">Xml que será salvo</param>
        /// <param name="diretorioBase">Diretório base do caminho de salvamento</param>
        /// <param name="nomeArquivo">Nome do arquivo</param>
        /// <param name="data">Data do movimento</param>
        /// <returns>Caminho completo do arquivo criado</returns>
        public string SalvarXmlEmArvore(XmlDocument xmlDocument, string diretorioBase, string nomeArquivo, DateTime data)
        {
            // Folders come from the movement date passed in, not today, so older data lands in
            // older day folders.
            var caminhoDestino = criadorDiretorio.CriarEmEstruturaArvore(diretorioBase, data);
            var arquivoDestino = Path.Combine(caminhoDestino, nomeArquivo);

            // Saves straight to the path with no collision check, so an existing file with the
            // same name is overwritten.
            leitorEscritorXml.SalvarXml(xmlDocument, arquivoDestino);

            return arquivoDestino;
        }

        /// <summary>
        /// Salva um XML em uma estrutura de pastas hierarquica (Ano/Mês/Dia) usando a data de hoje
        /// </summary>
        /// <param name="xmlDocument">Xml que será salvo</param>
        /// <param name="diretorioBase">Diretório base do caminho de salvamento</param>
        /// <param name="nomeArquivo">Nome do arquivo</param>
        /// <returns>Caminho completo do arquivo criado</returns>
        public string SalvarXmlEmArvore(XmlDocument xmlDocument, string diretorioBase, string nomeArquivo)
        {
            return SalvarXmlEmArvore(xmlDocument, diretorioBase, nomeArquivo, DateTime.Now);
        }

        /// <summary>
        /// Salva um XmlNode em uma estrutura de pastas hierarquica (Ano/Mês/Dia) usando a data de hoje
        /// </summary>
        /// <param name="xmlNode">XmlNode que será salvo</param>
        /// <param name="diretorioBase">Diretório base do caminho de salvamento</param>
        /// <param name="nomeArquivo">Nome do arquivo</param>
        /// <returns>Caminho completo do arquivo criado</returns>
        public string SalvarXmlEmArvore(XmlNode xmlNode, string diretorioBase, string nomeArquivo)
        {
            // PreserveWhitespace keeps the node's formatting exactly; XmlResolver = null stops
            // external entities or DTDs from being fetched while parsing.
            var xmlDocumentDeXmlNode = new XmlDocument() { PreserveWhitespace = true, XmlResolver = null };

            // Reparsing OuterXml gives the node its own document; a fragment with more than one
            // root element fails here.
            xmlDocumentDeXmlNode.LoadXml(xmlNode.OuterXml);

            return SalvarXmlEmArvore(xmlDocumentDeXmlNode, diretorioBase, nomeArquivo, DateTime.Now);
        }

        /// <summary>
        /// Salva uma string que contém a representação de xml em um arquivo no caminho especificado.
        /// </summary>
        /// <param name="objetoSerializado">Xml serializado em string</param>
        /// <param name="filePath">Caminho do arquivo a ser salvo</param>
        public void SalvarXml(string objetoSerializado, string filePath)
        {
            leitorEscritorXml.SalvarXml(objetoSerializado, filePath);
        }

        /// <summary>
        /// Salva um documento xml em um arquivo no caminho especificado.
        /// </summary>
        /// <param name="xmlDocument">Xml que será salvo</param>
        /// <param name="filePath">Caminho do arquivo a ser salvo</param>
        public void SalvarXml(XmlDocument xmlDocument, string filePath)
        {
            leitorEscritorXml.SalvarXml(xmlDocument, filePath);
        }
        #endregion

        #region Métodos de CarregarXml
        /// <summary>
        /// Cria um documento XML a partir do caminho do arquivo.
        /// </summary>
        /// <param name="filePath">Caminho do arquivo a ser carregado</param>
        public XmlDocument CarregarXml(string filePath)
        {
            return leitorEscritorXml.CarregarXml(filePath);
        }

        /// <summary>
        /// Carrega o xml de um caminho informado em uma string contendo caracter de quebra de linha (CRLF ou LF)
        /// </summary>
        /// <param name="caminhoArquivo">Caminho completo do arquivo</param>
        /// <returns>String contendo o código fonte do xml</returns>
        public string CarregarXmlEmString(string caminhoArquivo)
        {
            return leitorEscritorXml.CarregarXmlEmString(caminhoArquivo);
        }

        #endregion

        #region Métodos de Copia e Mover de Arquivos

        /// <summary>
        /// Move um arquivo de um caminho para o outro e caso ele já exista, ele move o arquivo com outro nome distindo.
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja mover</param>
        /// <param name="destino">Outro caminho completo que deseja mover o arquivo</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        public string Mover(string origem, string destino)
        {
            return movedorArquivo.Mover(origem, destino);
        }

        /// <summary>
        /// Realiza a cópia de um arquivo de em um determinado local para outro local
        /// </summary>
        /// <param name="origem">Caminho completo do arquivo que deseja copiar</param>
        /// <param name="destino">Outro caminho completo que deseja salvar o arquivo</param>
        /// <returns>Retorna o nome do arquivo salvo</returns>
        public string Copiar(string origem, string destino)
        {
            return movedorArquivo.Copiar(origem, destino);
        }

        /// <summary>
        /// Faz a verificação se o arquivo destino já existe. Caso exista, ele retorna um novo caminho,
        /// com o nome de arquivo diferente.
        /// </summary>
        public string BuscarDestino(string destino)
        {
            return movedorArquivo.BuscarDestino(destino);
        }

        /// <summary>
        /// Usado quando o arquivo destino existe. Se existe, ele gera um caminho com o nome aleatório.
        /// </summary>
        public string GeraAleatoriedade(string destino)
        {
            return movedorArquivo.GeraAleatoriedade(destino);
        }
        #endregion

        #region Métodos de CriarArquivo

        public string CriarArquivo(string conteudo, string destino)
        {
            // The name always gets a timestamp and random suffix, even when no file exists at
            // destino.
            destino = movedorArquivo.GeraAleatoriedade(destino);
            // FileMode.Create truncates an existing file. StreamWriter with Encoding.UTF8 writes a
            // byte-order mark at the start.
            using (StreamWriter sw = new StreamWriter(File.Open(destino, FileMode.Create), Encoding.UTF8))
            {
                sw.Write(conteudo);
            }
            return destino;
        }

        #endregion

        /// <summary>
        /// Remove um arquivo em um determinado caminho
        /// </summary>
        /// <param name="caminhoArquivo">Caminho completo do arquivo a ser removido</param>
        public void RemoverArquivo(string caminhoArquivo)
        {
            // The lock is checked first and only then is the file deleted, so the file can become
            // locked between the two steps and Delete can still throw.
            if (ArquivoEmUso(caminhoArquivo))
                throw new AccessViolationException(string.Format("Arquivo '{0}' está em uso.", caminhoArquivo));

            File.Delete(caminhoArquivo);
        }

        /// <summary>
        /// Carrega os dados de um arquivo em memória, onde retorna através de um array de bytes.
        /// </summary>
        /// <param name="caminhoArquivo">Caminho o arquivo que será carregado.</param>
        /// <returns>Array de bytes com o conteúdo do arquivo</returns>
        public byte[] CarregarConteudo(string caminhoArquivo)
        {
            if (ArquivoEmUso(caminhoArquivo))
                throw new AccessViolationException(string.Format("Arquivo '{0}' está em uso.", caminhoArquivo));

            // ReadAllBytes loads the whole file into memory.
            return File.ReadAllBytes(caminhoArquivo);
        }
    }
}
