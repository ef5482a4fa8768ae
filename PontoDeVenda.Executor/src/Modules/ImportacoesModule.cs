/*
 * Nancy module under "importacao" that accepts a product file upload. The first uploaded file must
 * have a .txt extension. Its bytes are wrapped in ComandoImportacaoProdutos and handed to
 * ServicoImportacaoProduto. The reply is a success result carrying the command's ProdutosComErro
 * list as it stands after the import.
 */
using System.IO;
using System.Linq;
using Nancy;
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Servicos.Importacoes;
using Varejo.Core.Excecoes;
using Varejo.Core.Extensions;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Modules.Base;
using Belririx.Core._4._0.Extensions;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Modules
{
    public class ImportacoesModule : VarejoBaseModule
    {
        public ImportacoesModule(ServicoImportacaoProduto servicoImportacaoProduto) : base("importacao")
		{
			this.Post["/produtos", Transacao.Nao] = _ =>
			{
                // Only the first uploaded file is read; any others are ignored.
                var arquivo = Request.Files.FirstOrDefault();

                if (arquivo != null)
                {
                    var fileInfo = new FileInfo(arquivo.Name);

                    // The comparison ignores case, so ".TXT" is accepted; any other extension, or
                    // none, raises an ErroVarejoException naming the extension.
                    if (!fileInfo.Extension.Equals(".txt", System.StringComparison.CurrentCultureIgnoreCase))
                        throw new ErroVarejoException(ErrosVarejo.Importacao.ArquivoComExtensaoInvalida(fileInfo.Extension));

                    var comando = new ComandoImportacaoProdutos(arquivo.Value.ToByteArray());

                    servicoImportacaoProduto.Importar(comando);

                    return ResultadoOperacao.ComSucesso(comando.ProdutosComErro);
                }

                // With no file, the route returns a failure result instead of throwing.
                return ResultadoOperacao.ComFalha("Nenhum arquivo selecionado.");
			};
		}
    }

    /// <summary>
    /// Carries the uploaded bytes into the import and the list of failed products back out.
    /// </summary>
    public class ComandoImportacaoProdutos
    {
        private byte[] arquivo;

        public  List<ProdutoImportacaoErro> ProdutosComErro { get; set; }

        public ComandoImportacaoProdutos(byte[] arquivo)
        {
            // Stores the array reference, not a copy.
            this.arquivo = arquivo;
        }

        public Stream ObterArquivo()
        {
            // Each call returns a new MemoryStream over the same bytes, starting at position 0, so
            // the file can be read more than once.
            return new MemoryStream(arquivo);
        }
    }
}
