using System.Collections.Generic;
using PontoDeVenda.Executor.Servicos.Importacoes.Arquivos;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Executor.Servicos.Importacoes
{
    /// <summary>
    /// The import of one line of the file: its outcome and the messages of what was wrong with it.
    /// </summary>
    public class ComandoImportacaoProduto
    {
        public ComandoImportacaoProduto(ProdutoArquivo produtoArquivo)
        {
            ProdutoArquivo = produtoArquivo;
            Resultado = new ResultadoComando();
            Erros = new List<string>();
        }

        public ProdutoArquivo ProdutoArquivo { get; private set; }

        public ResultadoComando Resultado { get; private set; }

        public List<string> Erros { get; private set; }

        public void Sucesso()
        {
            Resultado.Sucesso();
        }

        public void Falhou(string motivoFalha)
        {
            Resultado.Falha(motivoFalha);
        }
    }
}
