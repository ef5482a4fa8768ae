using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.Core.Windows;
using Belririx.Compactacao;
using Belririx.Compactacao.Interfaces;
using Nancy;
using Nancy.TinyIoc;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.Servico;
using PrintService.Impressao.Atualizacao;
using PrintService.Impressao.EmissaoPdf;
using PrintService.Impressao.Emissor;
using PrintService.Impressao.Factory;
using PrintService.Impressao.Gerador;
using PrintService.Impressao.Impressao;
using PrintService.ImpressaoGDI.Comunicador;

namespace PrintService.Host
{
    /// <summary>
    /// Builds the print queue from the settings in ServiceConfigurations.config: PDFs to the printer or a folder,
    /// GDI documents to the system's printer they name (PrintService.ImpressaoGDI's WindowsLayoutA4 communicator; CUPS under Mono), thermal
    /// and DLL documents to the communicator of the configured mode.
    /// </summary>
    public class BootstrapperPrintService : DefaultNancyBootstrapper
    {
        protected override void ConfigureApplicationContainer(TinyIoCContainer container)
        {
            var configuracoes = new ConfiguracoesPrintServiceFactory(new LeitorEscritorConfiguracoesPrintService(new Serializador(), new Deserializador()));
            var destinadores = new DestinadoresImpressao();
            var salvadorArquivo = new SalvadorArquivo(new MovedorArquivo(), new CriadorDiretorio());
            var comunicadorGdi = (IComunicadorImpressoraGDI)ComunicadorImpressoraFactory.Obter(new ConfiguracaoIntegracao(TipoImpressora.WindowsLayoutA4));

            var compactadorDescompactadorArquivos = new CompactadorDescompactadorArquivos();
            container.Register<ICompactadorDescompactadorArquivos>(compactadorDescompactadorArquivos);
            container.Register<IInicializadorAtualizacaoPrintService>(new InicializadorAtualizacaoPrintService(compactadorDescompactadorArquivos,
                new BuscadorInformacoesServico(Program.NomeServico), new ProcessRunner()));
            container.Register<ITransformadorObjetoParaTransmissao>(new TransformadorObjetoParaTransmissao(new CompactadorDescompactador()));
            // No boleto generator exists in the tree, so boleto content fails (and is logged) like any other print error.
            container.Register<IGerenciadorImpressao>(new GerenciadorImpressao(new GeradorPdf(null),
                new EmissorPdfImpressora(new EnviadorImpressaoFactory(), configuracoes, salvadorArquivo, destinadores),
                new EmissorPdfEmDisco(salvadorArquivo, configuracoes, destinadores),
                configuracoes, destinadores,
                new EmissorGDIImpressora(comunicadorGdi, configuracoes, destinadores),
                ComunicadorImpressoraFactory.Obter(configuracoes.ConfiguracoesPrintService.ObterConfiguracaoImpressora())));
        }
    }
}
