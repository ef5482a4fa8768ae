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
    /// and answers whether the document was queued.
    /// </summary>
    public class PrintServiceModule : NancyModule
    {
        private readonly IGerenciadorImpressao gerenciadorImpressao;
        private readonly ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao;

        public PrintServiceModule(IGerenciadorImpressao gerenciadorImpressao, ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao)
            : base("printService")
        {
            this.gerenciadorImpressao = gerenciadorImpressao;
            this.transformadorObjetoParaTransmissao = transformadorObjetoParaTransmissao;

            Post["Impressao/Solicitar"] = p => Solicitar<ObjetoImpressao>();
            Post["ImpressaoGDI/Solicitar"] = p => Solicitar<DocumentoImpressaoGDI>();
            Post["ImpressaoTermica/Solicitar"] = p => Solicitar<DocumentoImpressaoTermica>();
            Post["ImpressaoDLL/Solicitar"] = p => Solicitar<DocumentoImpressaoDLL>();
            Get["Impressao/Get"] = p => gerenciadorImpressao.DocumentosAguardandoImpressao.ToString();
            Get["Template/Get"] = p => JsonConvert.SerializeObject("Print Service");
        }

        private RespostaSolicitacaoImpressao Solicitar<T>() where T : EntidadeImpressao
        {
            var objetoTransmissao = this.Bind<ObjetoTransmissao>();
            return gerenciadorImpressao.Solicitar(transformadorObjetoParaTransmissao.TransformarAhPartirDoConteudoTransmitido<T>(objetoTransmissao.Conteudo));
        }
    }
}
