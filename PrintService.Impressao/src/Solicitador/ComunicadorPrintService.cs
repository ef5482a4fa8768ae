/*
 * Sends print, template and update requests to a remote print service over HTTP and parses its
 * JSON replies. Each print request takes the same path: the injected transformer turns the
 * document into transmission content, the content is wrapped in ObjetoTransmissao, serialized with
 * Json.NET and POSTed to the printService controller and action on the given host, and the reply
 * body is deserialized into the result type. Byte-array updates are serialized directly without a
 * wrapper, and the two queries use GET with no body. Every call is synchronous and blocks until a
 * response arrives or the request times out.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using PrintService.Dominio;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using PrintService.Dominio.Factory;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Impressao.Solicitador
{
    public class ComunicadorPrintService : IComunicadorPrintService
    {
        private readonly ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao;

        public ComunicadorPrintService(ITransformadorObjetoParaTransmissao transformadorObjetoParaTransmissao)
        {
            this.transformadorObjetoParaTransmissao = transformadorObjetoParaTransmissao;
        }        

        public RespostaSolicitacaoImpressao SolicitarImpressao(ObjetoImpressao objetoImpressao, string host)
        {
            // The transformer has an overload for each document type; this one handles the generic
            // ObjetoImpressao.
            var transferencia = transformadorObjetoParaTransmissao.TransformarParaConteudoAhTransmitir(objetoImpressao);
            var jsonObj = JsonConvert.SerializeObject(new ObjetoTransmissao(transferencia));
            return JsonConvert.DeserializeObject<RespostaSolicitacaoImpressao>(ComunicarPrintService(jsonObj, host,
                "Impressao/Solicitar"));
        }        

        public RespostaSolicitacaoImpressao SolicitarTesteImpressao(string host, string nomeImpressora,string pastaDestino, TipoOperacao tipoOperacao)
        {
            var factory = new ObjetoImpressaoFactory();
            // The test page comes from the factory for the requested operation type; the printer
            // and destination folder are filled in afterwards, and the page is then sent through
            // the normal print path.
            var objetoImpressao = factory.CriarObjetoImpressaoPaginaTeste(tipoOperacao);  
            objetoImpressao.NomeImpressora = nomeImpressora;
            objetoImpressao.PastaDestino = pastaDestino;
            return SolicitarImpressao(objetoImpressao, host);
        }

        public RespostaSolicitacaoImpressao SolicitarImpressaoGDI(DocumentoImpressaoGDI documentoImpressaoGdi, string host)
        {
            var transferenciaGdi = transformadorObjetoParaTransmissao.TransformarParaConteudoAhTransmitir(documentoImpressaoGdi);
            var jsonObj = JsonConvert.SerializeObject(new ObjetoTransmissao(transferenciaGdi));
            return JsonConvert.DeserializeObject<RespostaSolicitacaoImpressao>(ComunicarPrintService(jsonObj, host,
                "ImpressaoGDI/Solicitar"));
        }

        public RespostaSolicitacaoImpressao SolicitarImpressaoTermica(DocumentoImpressaoTermica documentoImpressaoTermica, string host)
        {
            var transferencia = transformadorObjetoParaTransmissao.TransformarParaConteudoAhTransmitir(documentoImpressaoTermica);
            var jsonObj = JsonConvert.SerializeObject(new ObjetoTransmissao(transferencia));
            return JsonConvert.DeserializeObject<RespostaSolicitacaoImpressao>(ComunicarPrintService(jsonObj, host,
                "ImpressaoTermica/Solicitar"));
        }        

        public RetornoAtualizacao SolicitarAtualizacaoTemplates(byte[] templates, string host)
        {
            // Json.NET writes a byte array as a base64 string, so the body is a single JSON
            // string.
            var jsonObj = JsonConvert.SerializeObject(templates);
            return JsonConvert.DeserializeObject<RetornoAtualizacao>(ComunicarPrintService(jsonObj, host,
                "Template/Atualizar"));
        }

        public RetornoAtualizacao SolicitarAtualizacaoPrintService(byte[] pacoteAtualizacao, string host)
        {
            var jsonObj = JsonConvert.SerializeObject(pacoteAtualizacao);
            return JsonConvert.DeserializeObject<RetornoAtualizacao>(ComunicarPrintService(jsonObj, host,
                "PrintService/TransferirPacoteDeAtualizacao"));
        }

        public string SolicitarTesteDeConexao(string endereco)
        {
            // The reply body is itself a JSON string, so it is deserialized into a plain string;
            // the queue-count query below returns the raw body without parsing.
            return JsonConvert.DeserializeObject<string>(ComunicarPrintService(endereco, "Template/Get"));
        }

        public string SolicitarQuantidadeDeImpressoesNaFila(string endereco)
        {
            return ComunicarPrintService(endereco, "Impressao/Get");
        }

        private string ComunicarPrintService(string conteudo, string host, string controllerMetodo)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(ObterUriPrintService(host, controllerMetodo));

            webRequest.ContentType = "text/json";
            webRequest.Method = "POST";
            // With keep-alive off, the connection is closed after each request instead of being
            // reused.
            webRequest.KeepAlive = false;
            // 600000 ms gives each POST up to ten minutes; the GET overload keeps the default
            // timeout.
            webRequest.Timeout = 600000;

            // Disposing the writer flushes and closes the request stream; this must finish before
            // GetResponse sends the request.
            using (var streamOut = new StreamWriter(webRequest.GetRequestStream()))
            {
                streamOut.Write(conteudo);
            }

            // GetResponse throws WebException for error status codes, so failures reach the caller
            // as exceptions, not as response bodies.
            using (var httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
            {
                var responseStream = httpWebResponse.GetResponseStream();

                if (responseStream == null)
                    throw new NullReferenceException("Retorno da requisição está nulo.");

                using (var streamReader = new StreamReader(responseStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// GET variant: it sends no body and keeps the default timeout and keep-alive settings.
        /// </summary>
        private string ComunicarPrintService(string host, string controllerMetodo)
        {
            var webRequest = (HttpWebRequest) WebRequest.Create(ObterUriPrintService(host, controllerMetodo));

            webRequest.ContentType = "text/json";
            webRequest.Method = "GET";

            using (var httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
            {
                var responseStream = httpWebResponse.GetResponseStream();

                if (responseStream == null)
                    throw new NullReferenceException("Retorno da requisição está nulo.");

                using (var streamReader = new StreamReader(responseStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        private string ObterUriPrintService(string host, string controllerMetodo)
        {
            return $"http://{host}/printService/{controllerMetodo}";
        }

        public RespostaSolicitacaoImpressao SolicitarImpressaoDLL(DocumentoImpressaoDLL documentoImpressao, string host)
        {
            // DLL documents follow the same wrap-and-POST path as GDI documents, but go to
            // ImpressaoDLL/Solicitar.
            var transferenciaGdi = transformadorObjetoParaTransmissao.TransformarParaConteudoAhTransmitir(documentoImpressao);
            var jsonObj = JsonConvert.SerializeObject(new ObjetoTransmissao(transferenciaGdi));
            return JsonConvert.DeserializeObject<RespostaSolicitacaoImpressao>(ComunicarPrintService(jsonObj, host,
                "ImpressaoDLL/Solicitar"));
        }
    }
}
