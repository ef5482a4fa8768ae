// Stand-in for Nancy.Hosting.Self 1.x (package not served): NancyHost on System.Net.HttpListener. Without a
// bootstrapper argument it uses the concrete DefaultNancyBootstrapper subclass found in the loaded assemblies (the
// most derived one), else DefaultNancyBootstrapper itself. Each request runs on the thread pool; the body is read
// into memory and parsed as url-encoded or multipart/form-data (fields into Request.Form, files into Request.Files).
// HostConfiguration.UrlReservations only matters to Windows' URL ACLs and changes nothing here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Nancy.Hosting.Self
{
    public class UrlReservations
    {
        public bool CreateAutomatically { get; set; }
    }

    public class HostConfiguration
    {
        public UrlReservations UrlReservations { get; set; } = new UrlReservations();
    }

    public class NancyHost : IDisposable
    {
        private readonly DefaultNancyBootstrapper bootstrapper;
        private readonly Uri[] baseUris;
        private HttpListener listener;

        public NancyHost(params Uri[] baseUris) : this(LocalizarBootstrapper(), new HostConfiguration(), baseUris)
        {
        }

        public NancyHost(HostConfiguration configuration, params Uri[] baseUris) : this(LocalizarBootstrapper(), configuration, baseUris)
        {
        }

        public NancyHost(DefaultNancyBootstrapper bootstrapper, params Uri[] baseUris) : this(bootstrapper, new HostConfiguration(), baseUris)
        {
        }

        public NancyHost(DefaultNancyBootstrapper bootstrapper, HostConfiguration configuration, params Uri[] baseUris)
        {
            this.bootstrapper = bootstrapper;
            this.baseUris = baseUris;
        }

        private static DefaultNancyBootstrapper LocalizarBootstrapper()
        {
            var tipos = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => t.IsSubclassOf(typeof(DefaultNancyBootstrapper)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .ToList();
            var tipo = tipos.FirstOrDefault(t => !tipos.Any(o => o.IsSubclassOf(t))) ?? typeof(DefaultNancyBootstrapper);
            return (DefaultNancyBootstrapper)Activator.CreateInstance(tipo);
        }

        public void Start()
        {
            bootstrapper.Initialise();
            listener = new HttpListener();
            foreach (var uri in baseUris)
                listener.Prefixes.Add(uri.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/");
            listener.Start();
            new Thread(Escutar) { IsBackground = true, Name = "NancyHost" }.Start();
        }

        public void Stop()
        {
            if (listener != null && listener.IsListening)
                listener.Close();
        }

        public void Dispose() => Stop();

        private void Escutar()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Atender(contexto));
            }
        }

        private void Atender(HttpListenerContext contextoHttp)
        {
            var resposta = contextoHttp.Response;
            try
            {
                var nancy = new NancyContext { Request = CriarRequest(contextoHttp.Request) };
                Escrever(bootstrapper.Processar(nancy), resposta, nancy.Request.Method);
            }
            catch (Exception erro)
            {
                try
                {
                    Escrever(Response.TextoComo(erro.ToString(), "text/plain; charset=utf-8").WithStatus(HttpStatusCode.InternalServerError), resposta, "GET");
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try { resposta.Close(); } catch (Exception) { }
            }
        }

        private static readonly string[] CabecalhosDaResposta = { "Content-Length", "Content-Type", "Transfer-Encoding", "Keep-Alive" };

        private static void Escrever(Response origem, HttpListenerResponse destino, string metodo)
        {
            destino.StatusCode = (int)origem.StatusCode;
            if (origem.ContentType != null)
                destino.ContentType = origem.ContentType;
            foreach (var cabecalho in origem.Headers.Where(h => !CabecalhosDaResposta.Contains(h.Key, StringComparer.OrdinalIgnoreCase)))
                destino.AddHeader(cabecalho.Key, cabecalho.Value);

            // The whole body is buffered so that Content-Length can be set from its size, whereas
            // the real NancyHost has the contents write straight into the listener's output
            // stream.
            var corpo = new MemoryStream();
            origem.Contents?.Invoke(corpo);
            // ToArray works even when a content writer closed the stream (a GZipStream around it does).
            var bytes = corpo.ToArray();
            if (metodo.Equals("HEAD", StringComparison.OrdinalIgnoreCase))
                return;
            destino.ContentLength64 = bytes.Length;
            destino.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private Request CriarRequest(HttpListenerRequest origem)
        {
            var corpo = new MemoryStream();
            origem.InputStream.CopyTo(corpo);
            corpo.Position = 0;

            var basePath = baseUris.Select(u => u.AbsolutePath.TrimEnd('/'))
                .FirstOrDefault(b => origem.Url.AbsolutePath.StartsWith(b + "/", StringComparison.OrdinalIgnoreCase)) ?? "";
            var url = new Url
            {
                Scheme = origem.Url.Scheme,
                HostName = origem.Url.Host,
                Port = origem.Url.Port,
                BasePath = basePath,
                Path = Uri.UnescapeDataString(origem.Url.AbsolutePath.Substring(basePath.Length)),
                Query = origem.Url.Query
            };
            // Each header gets a single value here, which is the collection's indexer result with
            // repeated values joined by commas, whereas the real NancyHost passes the list from
            // Headers.GetValues.
            var cabecalhos = origem.Headers.AllKeys.ToDictionary(k => k, k => (IEnumerable<string>)new[] { origem.Headers[k] }, StringComparer.OrdinalIgnoreCase);

            var rawUrl = origem.RawUrl ?? "";
            var query = LerUrlEncoded(rawUrl.Contains("?") ? rawUrl.Substring(rawUrl.IndexOf('?') + 1) : "");
            var form = new DynamicDictionary();
            var arquivos = new List<HttpFile>();
            var contentType = origem.ContentType ?? "";
            if (contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                form = LerUrlEncoded(Encoding.UTF8.GetString(corpo.ToArray()));
            else if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                LerMultipart(corpo.ToArray(), Parametro(contentType, "boundary"), form, arquivos);

            return new Request(origem.HttpMethod, url, new RequestHeaders(cabecalhos), corpo, query, form, arquivos);
        }

        /// <summary>Fields of a query string or url-encoded body; a repeated field keeps its values joined by commas.</summary>
        private static DynamicDictionary LerUrlEncoded(string texto)
        {
            var campos = new DynamicDictionary();
            foreach (var par in texto.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var partes = par.Split(new[] { '=' }, 2);
                var nome = Uri.UnescapeDataString(partes[0].Replace('+', ' '));
                var valor = partes.Length > 1 ? Uri.UnescapeDataString(partes[1].Replace('+', ' ')) : "";
                Adicionar(campos, nome, valor);
            }
            return campos;
        }

        private static void Adicionar(DynamicDictionary campos, string nome, string valor)
        {
            campos[nome] = campos.ContainsKey(nome) ? ((DynamicDictionaryValue)campos[nome]).Value + "," + valor : valor;
        }

        private static string Parametro(string cabecalho, string nome)
        {
            var parte = cabecalho.Split(';').Select(p => p.Trim())
                .FirstOrDefault(p => p.StartsWith(nome + "=", StringComparison.OrdinalIgnoreCase));
            return parte?.Substring(nome.Length + 1).Trim('"');
        }

        private static void LerMultipart(byte[] corpo, string boundary, DynamicDictionary form, List<HttpFile> arquivos)
        {
            if (string.IsNullOrEmpty(boundary))
                return;
            var delimitador = Encoding.ASCII.GetBytes("--" + boundary);
            var separador = Encoding.ASCII.GetBytes("\r\n--" + boundary);
            var fimCabecalho = Encoding.ASCII.GetBytes("\r\n\r\n");

            var posicao = Procurar(corpo, delimitador, 0);
            while (posicao >= 0)
            {
                posicao += delimitador.Length;
                if (posicao + 1 >= corpo.Length || (corpo[posicao] == '-' && corpo[posicao + 1] == '-'))
                    return;
                posicao += 2;
                var fim = Procurar(corpo, fimCabecalho, posicao);
                if (fim < 0)
                    return;
                var cabecalhos = Encoding.UTF8.GetString(corpo, posicao, fim - posicao).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var inicioDados = fim + fimCabecalho.Length;
                var proximo = Procurar(corpo, separador, inicioDados);
                if (proximo < 0)
                    return;

                var disposicao = cabecalhos.FirstOrDefault(c => c.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase)) ?? "";
                var tipo = cabecalhos.FirstOrDefault(c => c.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase));
                var nome = Parametro(disposicao, "name");
                var nomeArquivo = Parametro(disposicao, "filename");
                if (nomeArquivo != null)
                {
                    var dados = new byte[proximo - inicioDados];
                    Array.Copy(corpo, inicioDados, dados, 0, dados.Length);
                    arquivos.Add(new HttpFile(tipo?.Substring("Content-Type:".Length).Trim(), nomeArquivo, new MemoryStream(dados), nome));
                }
                else if (nome != null)
                    Adicionar(form, nome, Encoding.UTF8.GetString(corpo, inicioDados, proximo - inicioDados));

                posicao = proximo + 2;
            }
        }

        private static int Procurar(byte[] dados, byte[] padrao, int inicio)
        {
            for (var i = inicio; i <= dados.Length - padrao.Length; i++)
            {
                var j = 0;
                while (j < padrao.Length && dados[i + j] == padrao[j])
                    j++;
                if (j == padrao.Length)
                    return i;
            }
            return -1;
        }
    }
}
