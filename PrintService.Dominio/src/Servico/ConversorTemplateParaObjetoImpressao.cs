/*
 * Turns a deserialized TemplateImpressao into an ObjetoImpressao ready to print. It walks every
 * page in order and copies the template name, page number and template size into a new
 * PaginaImpressao. Each Campo on the page becomes an InformacaoImpressao, chosen by its content
 * type through InformacaoImpressaoFactory. The converter then applies font type, font size and
 * alignment, and adds the element to the page. Pages and fields keep the order they have in the
 * template.
 */
using System;
using System.IO;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Dominio.Servico
{
    /// <summary>
    /// Essa classe faz a conversão de um objeto de template de impressão para um objeto válido de execução.
    /// </summary>
    public class ConversorTemplateParaObjetoImpressao
    {
        /// <summary>
        /// One factory is created per converter and reused for every field of every conversion.
        /// </summary>
        private readonly InformacaoImpressaoFactory informacaoImpressaoFactory;

        /// <summary>
        /// Inicializa o conversor de template em objeto de impressão.
        /// </summary>
        public ConversorTemplateParaObjetoImpressao()
        {
            informacaoImpressaoFactory = new InformacaoImpressaoFactory();
        }

        /// <summary>
        /// Converter um determinado template para um objeto de impressão.
        /// </summary>
        /// <param name="template">Template para converter</param>
        /// <returns>Objeto de impressão(Válido para execução)</returns>
        public ObjetoImpressao Converter(TemplateImpressao template)
        {
            var objetoImpressao = new ObjetoImpressao();
            objetoImpressao.SetarNomeDocumento(template.NomeDocumento);
            foreach (TemplatePagina paginaTemplate in template.Paginas)
            {
                var paginaImpressao = new PaginaImpressao(paginaTemplate.Template, paginaTemplate.NumeroPaginaTemplate);
                paginaImpressao.SetarAlturaTemplate(paginaTemplate.AlturaTemplate);
                paginaImpressao.SetarLarguraTemplate(paginaTemplate.LarguraTemplate);
                foreach (TemplateCampo campoTemplate in paginaTemplate.Campos)
                {
                    InformacaoImpressao informacaoImpressao;
                    // Any content type not handled below, plain text included, falls to the
                    // default branch. It becomes a simple text element that ignores Altura and
                    // Largura.
                    switch (campoTemplate.TipoConteudo)
                    {
                        case Enum.TipoConteudoImpressao.CodigoDeBarras:
                            informacaoImpressao = informacaoImpressaoFactory.CriarElementoCodigoDeBarras(campoTemplate.Conteudo, campoTemplate.PosicaoX, campoTemplate.PosicaoY, campoTemplate.Altura, campoTemplate.Largura);
                            // The barcode type is set only when the template names one. Otherwise
                            // the element keeps whatever type the factory gave it.
                            if (campoTemplate.TipoCodigoBarras.HasValue)
                            {
                                informacaoImpressao.SetarTipoCodigoBarras(campoTemplate.TipoCodigoBarras.Value);
                            }
                            break;
                        case Enum.TipoConteudoImpressao.Imagem:
                            // Images are read from a Templates folder under the application's base
                            // directory, using NomeImagem. A missing file makes File.ReadAllBytes
                            // throw, which stops the whole conversion.
                            var templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates\\" + campoTemplate.NomeImagem);
                            var imagem = File.ReadAllBytes(templates);
                            informacaoImpressao = informacaoImpressaoFactory.CriarElementoImagem(imagem, campoTemplate.PosicaoX, campoTemplate.PosicaoY, campoTemplate.Altura, campoTemplate.Largura);
                            break;
                        case Enum.TipoConteudoImpressao.TextoQuebra:
                            informacaoImpressao = informacaoImpressaoFactory.CriarElementoTextoQuebra(campoTemplate.Conteudo, campoTemplate.PosicaoX, campoTemplate.PosicaoY, campoTemplate.Altura, campoTemplate.Largura);
                            break;
                        case Enum.TipoConteudoImpressao.QrCode:
                            // When the template has no Encoding attribute, the QR code content is
                            // encoded as UTF-8.
                            informacaoImpressao = informacaoImpressaoFactory.CriarElementoQrCode(campoTemplate.Conteudo, campoTemplate.PosicaoX, campoTemplate.PosicaoY, campoTemplate.Altura, campoTemplate.Largura, campoTemplate.NivelCorrecaoErroQrCode, campoTemplate.Encoding ?? "utf-8");
                            break;
                        default:
                            informacaoImpressao = informacaoImpressaoFactory.CriarElementoTexto(campoTemplate.Conteudo, campoTemplate.PosicaoX, campoTemplate.PosicaoY);
                            break;
                    }
                    // Font type and size are applied only when present, so a missing attribute
                    // keeps the factory's default.
                    if (campoTemplate.TipoFonte.HasValue)
                    {
                        informacaoImpressao.SetarTipoFonte(campoTemplate.TipoFonte.Value);
                    }
                    if (campoTemplate.TamanhoFonte.HasValue)
                    {
                        // The size is used as read, already limited by TemplateCampo to values
                        // above 4 and below 70.
                        informacaoImpressao.SetarTamanhoFonte(campoTemplate.TamanhoFonte.Value);
                    }
                    // Alignment is always applied. When the attribute is missing, this is the
                    // enum's zero value.
                    informacaoImpressao.SetarAlinhamentoConteudo(campoTemplate.Alinhamento);
                    paginaImpressao.AdicionarInformacaoImpressao(informacaoImpressao);
                }
                objetoImpressao.AdicionarPaginaImpressao(paginaImpressao);
            }
            return objetoImpressao;            
        }
    }
}
