/*
 * Nancy module under "exportacao" that serves registration exports. Each single-kind route returns
 * one service's export content as UTF-8 plain text. The root route runs all four exports, packs
 * them through IExportadorArquivos and returns the result as a zip download. The four services and
 * the packer are injected and kept in fields, and every request calls them again, so nothing is
 * cached. A null zip, or an error while wrapping it into a response, produces a static HTML page
 * instead of the download.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using Nancy;
using Nancy.ModelBinding;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Executor.Models.ExportacaoXmls;
using PontoDeVenda.Executor.Servicos.Exportacoes.Produtos;
using PontoDeVenda.Executor.Servicos.Exportacoes.TransacoesVarejo;
using PontoDeVenda.Executor.Servicos.Exportacoes.Vendedores;
using PontoDeVenda.Executor.Servicos.Exportacoes.Consumidores;
using Varejo.Core.Excecoes;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Modules.Base;

namespace PontoDeVenda.Executor.Modules
{
    public class ExportacoesModule : VarejoBaseModule
	{
        private readonly ServicoExportacaoProduto servicoExportacaoProduto;
        private readonly ServicoExportacaoTransacaoVarejo servicoExportacaoTransacaoVarejo;
        private readonly ServicoExportacaoVendedor servicoExportacaoVendedor;
        private readonly ServicoExportacaoConsumidor servicoExportacaoConsumidor;
        private readonly IExportadorArquivos exportadorArquivos;
        /// <summary>
        /// Logger named after the declaring type, obtained through reflection.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ExportacoesModule(ServicoExportacaoProduto servicoExportacaoProduto,
            ServicoExportacaoTransacaoVarejo servicoExportacaoTransacaoVarejo,
            ServicoExportacaoVendedor servicoExportacaoVendedor,
            ServicoExportacaoConsumidor servicoExportacaoConsumidor,
            IExportadorArquivos exportadorArquivos) : base("exportacao")
        {
            this.servicoExportacaoProduto = servicoExportacaoProduto;
            this.servicoExportacaoTransacaoVarejo = servicoExportacaoTransacaoVarejo;
            this.servicoExportacaoVendedor = servicoExportacaoVendedor;
            this.servicoExportacaoConsumidor = servicoExportacaoConsumidor;
            this.exportadorArquivos = exportadorArquivos;

            // The root path produces the combined zip; the paths below each return a single export
            // as text.
            Get[""] = x => Exportar();
            Get["/produtos"] = x => ExportarArquivo(servicoExportacaoProduto.Exportar());
            Get["/transacoesvarejo"] = x => ExportarArquivo(servicoExportacaoTransacaoVarejo.Exportar());
            Get["/vendedores"] = x => ExportarArquivo(servicoExportacaoVendedor.Exportar());
            Get["/consumidores"] = x => ExportarArquivo(servicoExportacaoConsumidor.Exportar());
        }

        private Response ExportarArquivo(ArquivoExportacao arquivo)
        {
            // The charset comes from Encoding.UTF8.WebName, so the header reads "text/plain;
            // charset=utf-8".
            return Response.AsText(arquivo.Conteudo, "text/plain; charset=" + Encoding.UTF8.WebName);
        }

        private Response Exportar()
        {
            this.logger.Info("Iniciando exportação de cadastros");

            // All four exports run before compression, in the order products, retail transactions,
            // sellers, consumers. An exception from any of them, or from the packer, escapes this
            // method, because the try block only covers the overload below.
            var arquivos = new List<ArquivoExportacao> {
                servicoExportacaoProduto.Exportar(),
                servicoExportacaoTransacaoVarejo.Exportar(),
                servicoExportacaoVendedor.Exportar(),
                servicoExportacaoConsumidor.Exportar()
            };

            this.logger.Info("Exportação de cadastros finalizada.");
            this.logger.Info("Iniciando compactação do arquivo de exportação.");
            // The packer may return null; the overload below handles that case.
            var zip = exportadorArquivos.Exportar(arquivos);
            this.logger.Info("Compactação do arquivo de exportação finalizada.");

            return this.Exportar(zip);
        }

        private Response Exportar(byte[] zip)
        {
            try
            {
                // Only a non-null zip is streamed, with Content-Disposition naming the download
                // exportacao.zip. A null zip falls through to the empty-export page.
                if (zip != null)
                    return Response.AsStream(zip, "application/zip")
                        .WithHeader("Content-Disposition", "attachment; filename=exportacao.zip");
            }
            catch (System.Exception ex)
            {
				// Reached only when building the stream response throws; the error is logged and
				// an error page is served in place of the zip.
				this.logger.Error("Erro ao exportar xmls.", ex);
                return Response.AsFile("Content/ErroExportacao.html");
            }

            // Reached only when zip is null.
            return Response.AsFile("Content/ExportacaoVazia.html");
        }
    }
}
