/*
 * Maps HTTP routes under the printService base path to the print manager and to two update paths.
 * Each Solicitar route binds the body to an ObjetoTransmissao and turns its Conteudo into the
 * entity type fixed by that route. The entity goes to IGerenciadorImpressao, and its answer is
 * returned unchanged. The two GET routes answer the waiting count and a fixed JSON string.
 */
using System;
using Belririx.Compactacao.Interfaces;
using Belririx.EDocsPack.Artefatos;
using Nancy;
using Nancy.ModelBinding;
using Newtonsoft.Json;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.ObjetosDeValor;
using PrintService.Dominio.Servico;

namespace PrintService.Host
{
    /// <summary>
    /// The routes the print service's clients (ComunicadorPrintService) call: each Solicitar takes an ObjetoTransmissao
    /// and answers whether the document was queued; the updates take the bytes as one base64 JSON string and answer a
    /// RetornoAtualizacao: templates are unpacked into the Templates folder beside the service, a package goes to PrintService.Impressao's
    /// InicializadorAtualizacaoPrintService.
    /// </summary>
    public class PrintServiceModule : NancyModule
    {
        private readonly IGerenciadorImpressao gerenciadorImpressao;
        private readonly ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao;
        private readonly ICompactadorDescompactadorArquivos compactadorDescompactadorArquivos;

        /// <summary>
        /// inicializadorAtualizacaoPrintService is not kept in a field. The route lambda captures
        /// the constructor argument.
        /// </summary>
        public PrintServiceModule(IGerenciadorImpressao gerenciadorImpressao, ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao,
            ICompactadorDescompactadorArquivos compactadorDescompactadorArquivos, IInicializadorAtualizacaoPrintService inicializadorAtualizacaoPrintService)
            : base("printService")
        {
            this.gerenciadorImpressao = gerenciadorImpressao;
            this.transformadorObjetoParaTransmissao = transformadorObjetoParaTransmissao;
            this.compactadorDescompactadorArquivos = compactadorDescompactadorArquivos;

            // These routes differ only in the type parameter, which selects how
            // TransformarAhPartirDoConteudoTransmitido reads the content.
            Post["Impressao/Solicitar"] = p => Solicitar<ObjetoImpressao>();
            Post["ImpressaoGDI/Solicitar"] = p => Solicitar<DocumentoImpressaoGDI>();
            Post["ImpressaoTermica/Solicitar"] = p => Solicitar<DocumentoImpressaoTermica>();
            Post["ImpressaoDLL/Solicitar"] = p => Solicitar<DocumentoImpressaoDLL>();
            // Answers DocumentosAguardandoImpressao as its ToString text, not as JSON.
            Get["Impressao/Get"] = p => gerenciadorImpressao.DocumentosAguardandoImpressao.ToString();
            // Always answers the same JSON string, whatever the templates on disk.
            Get["Template/Get"] = p => JsonConvert.SerializeObject("Print Service");
            Post["Template/Atualizar"] = p => AtualizarTemplates(this.Bind<byte[]>());
            Post["PrintService/TransferirPacoteDeAtualizacao"] = p => inicializadorAtualizacaoPrintService.TransferirPacoteDeAtualizacao(this.Bind<byte[]>());
        }

        private RetornoAtualizacao AtualizarTemplates(byte[] templates)
        {
            try
            {
                // Any exception becomes a false RetornoAtualizacao carrying its message, so the
                // client gets an answer rather than an HTTP error.
                compactadorDescompactadorArquivos.DescompactarPasta(templates, Artefatos.Templates.Pasta);
                return new RetornoAtualizacao(true, "Templates atualizados com sucesso");
            }
            catch (Exception exception)
            {
                return new RetornoAtualizacao(false, $"Erro ao atualizar templates. {exception.Message}");
            }
        }

        private RespostaSolicitacaoImpressao Solicitar<T>() where T : EntidadeImpressao
        {
            // Only Conteudo is used from the bound transmission object.
            var objetoTransmissao = this.Bind<ObjetoTransmissao>();
            return gerenciadorImpressao.Solicitar(transformadorObjetoParaTransmissao.TransformarAhPartirDoConteudoTransmitido<T>(objetoTransmissao.Conteudo));
        }
    }
}
