using System.Collections.Generic;

namespace PontoDeVenda.Executor.Servicos.Importacoes
{
    /// <summary>
    /// A line of the import file that was not imported: its line number in the file, the code or
    /// description that identifies it, and the messages of what was wrong.
    /// </summary>
    public class ProdutoImportacaoErro
    {
        public int LinhaArquivo { get; set; }

        public string Identificador { get; set; }

        public List<string> Erros { get; set; }
    }
}
