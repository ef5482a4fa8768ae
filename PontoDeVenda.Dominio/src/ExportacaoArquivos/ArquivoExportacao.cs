namespace PontoDeVenda.Dominio.ExportacaoArquivos
{
    /// <summary>
    /// An exported register as text, with the name it takes inside the export package.
    /// </summary>
    public class ArquivoExportacao
    {
        public ArquivoExportacao(string nome, string conteudo)
        {
            Nome = nome;
            Conteudo = conteudo;
        }

        public string Nome { get; private set; }

        public string Conteudo { get; private set; }
    }
}
