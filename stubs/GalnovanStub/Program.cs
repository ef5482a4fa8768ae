// Stand-in for the Galnovan API that PontoDeVenda.IntegracaoGalnovan calls (UriGalnovan), and for the
// back-office statistics receiver (UrlWebServiceRetaguarda) and the banner server (UrlBannerVarejo*) of
// PontoDeVenda.Executor, for runs and tests on 127.0.0.1 only:
//   POST ControleAcesso/Sessao/Entrar (form usuario=U&senha=P): the right pair gets 302 and a session
//        cookie with Path=/; a wrong pair gets 401.
//   POST apigateway/integracoes/v1/<entidade>/criar: with a session, the JSON body is kept as received
//        (in memory, and one JSON line per post appended to the file given as 2nd argument) and 200 is
//        answered; without a session, 401.
//   GET  apigateway/integracoes/v1/empresa/obterDadosBloqueio: always refused (403), like a licence
//        server's stand-in; it never hands out block data.
//   POST <any path ending in>/estatisticas: the JSON body is kept as a post to /criar is (no session needed).
//   GET  banner/<anything>: a plain SVG banner; GET comercial/<anything>: a plain purchase page (UrlCompraGalnovan).
//   GET  recebidos: the kept posts as a JSON array [{Caminho, Corpo}], for tests.
// Usage: mono GalnovanStub.exe <port> [file-of-posts|""] [usuario:senha]  (default pair: pdv:pdv)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalnovanStub
{
    internal static class Program
    {
        private const string PrefixoCriar = "/apigateway/integracoes/v1/";
        private const string NomeCookie = "SessaoGalnovan";

        private const string Banner = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"728\" height=\"90\"><rect width=\"728\" height=\"90\" fill=\"#2a6\"/>" +
            "<text x=\"20\" y=\"55\" font-size=\"32\" fill=\"#fff\">Banner de teste</text></svg>";

        private static readonly object trava = new object();
        private static readonly HashSet<string> sessoes = new HashSet<string>();
        private static readonly List<JObject> recebidos = new List<JObject>();
        private static string arquivoRecebidos;
        private static string usuarioSenha = "pdv:pdv";

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Uso: GalnovanStub.exe <porta> [arquivo-recebidos] [usuario:senha]");
                return 2;
            }

            if (args.Length > 1 && args[1] != "")
                arquivoRecebidos = args[1];
            if (args.Length > 2)
                usuarioSenha = args[2];

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("GalnovanStub ouvindo em http://127.0.0.1:{0}/", args[0]);

            while (true)
            {
                var contexto = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Atender(contexto));
            }
        }

        private static void Atender(HttpListenerContext contexto)
        {
            var requisicao = contexto.Request;
            var resposta = contexto.Response;
            try
            {
                var caminho = requisicao.Url.AbsolutePath;
                var corpo = new StreamReader(requisicao.InputStream, Encoding.UTF8).ReadToEnd();

                if (requisicao.HttpMethod == "POST" && caminho.Equals("/ControleAcesso/Sessao/Entrar", StringComparison.OrdinalIgnoreCase))
                    Entrar(corpo, resposta);
                else if (requisicao.HttpMethod == "GET" && caminho.Equals(PrefixoCriar + "empresa/obterDadosBloqueio", StringComparison.OrdinalIgnoreCase))
                    Escrever(resposta, 403, "{\"Mensagem\":\"Dados de bloqueio indisponíveis: acesso recusado.\"}");
                else if (requisicao.HttpMethod == "POST" && caminho.StartsWith(PrefixoCriar, StringComparison.OrdinalIgnoreCase) && caminho.EndsWith("/criar", StringComparison.OrdinalIgnoreCase))
                    Criar(caminho, corpo, requisicao, resposta);
                else if (requisicao.HttpMethod == "POST" && caminho.EndsWith("/estatisticas", StringComparison.OrdinalIgnoreCase))
                    Guardar(caminho, corpo, resposta);
                else if (requisicao.HttpMethod == "GET" && caminho.StartsWith("/banner/", StringComparison.OrdinalIgnoreCase))
                    Escrever(resposta, 200, Banner, "image/svg+xml");
                else if (requisicao.HttpMethod == "GET" && caminho.StartsWith("/comercial/", StringComparison.OrdinalIgnoreCase))
                    Escrever(resposta, 200, "<html><body><h1>Compra (stand-in)</h1></body></html>", "text/html");
                else if (requisicao.HttpMethod == "GET" && caminho.Equals("/recebidos", StringComparison.OrdinalIgnoreCase))
                    lock (trava)
                        Escrever(resposta, 200, new JArray(recebidos).ToString(Formatting.None));
                else
                    Escrever(resposta, 404, "{\"Mensagem\":\"Recurso não encontrado.\"}");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Escrever(resposta, 500, "{\"Mensagem\":\"Erro interno.\"}");
            }
            finally
            {
                resposta.Close();
            }
        }

        /// <summary>The client posts the pair without URL encoding: usuario=U&amp;senha=P.</summary>
        private static void Entrar(string formulario, HttpListenerResponse resposta)
        {
            const string marcaSenha = "&senha=";
            var posicao = formulario.IndexOf(marcaSenha, StringComparison.Ordinal);
            var informado = formulario.StartsWith("usuario=") && posicao > 0
                ? formulario.Substring(8, posicao - 8) + ":" + formulario.Substring(posicao + marcaSenha.Length)
                : null;

            if (informado != usuarioSenha)
            {
                Escrever(resposta, 401, "{\"Mensagem\":\"Usuário ou senha inválidos.\"}");
                return;
            }

            var sessao = Guid.NewGuid().ToString("N");
            lock (trava)
                sessoes.Add(sessao);
            resposta.AddHeader("Set-Cookie", NomeCookie + "=" + sessao + "; Path=/; HttpOnly");
            resposta.RedirectLocation = "/";
            Escrever(resposta, 302, "");
        }

        private static void Criar(string caminho, string corpo, HttpListenerRequest requisicao, HttpListenerResponse resposta)
        {
            var cookie = requisicao.Cookies[NomeCookie];
            lock (trava)
            {
                if (cookie == null || !sessoes.Contains(cookie.Value))
                {
                    Escrever(resposta, 401, "{\"Mensagem\":\"Sessão inválida.\"}");
                    return;
                }
            }

            Guardar(caminho, corpo, resposta);
        }

        private static void Guardar(string caminho, string corpo, HttpListenerResponse resposta)
        {
            lock (trava)
            {
                JToken conteudo;
                try
                {
                    // Dates and decimals are kept as the client wrote them.
                    using (var leitor = new JsonTextReader(new StringReader(corpo)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                        conteudo = JToken.ReadFrom(leitor);
                }
                catch (JsonException)
                {
                    conteudo = corpo;
                }

                var recebido = new JObject { { "Caminho", caminho.Substring(1) }, { "Corpo", conteudo } };
                recebidos.Add(recebido);
                if (arquivoRecebidos != null)
                    File.AppendAllText(arquivoRecebidos, recebido.ToString(Formatting.None) + Environment.NewLine);
            }

            Escrever(resposta, 200, "");
        }

        private static void Escrever(HttpListenerResponse resposta, int status, string json, string tipo = "application/json")
        {
            var bytes = new UTF8Encoding(false).GetBytes(json);
            resposta.StatusCode = status;
            resposta.ContentType = tipo + "; charset=utf-8";
            resposta.ContentLength64 = bytes.Length;
            resposta.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
