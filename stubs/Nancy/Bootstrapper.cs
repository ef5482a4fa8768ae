// Stand-in for Nancy 1.x (package not served): DefaultNancyBootstrapper (ConfigureApplicationContainer,
// ConfigureConventions, ApplicationStartup), the request pipelines (BeforeRequest, AfterRequest, OnError) and static
// content conventions (the "Content" folder by default; StaticContentConventionBuilder.AddDirectory for more).
// The bootstrapper finds every concrete NancyModule subclass in the loaded assemblies, builds each once through its
// container to learn its routes, and for each request builds a new instance through the container and runs the
// best-matching route (literals beat typed captures beat captures beat missing optional ones; ties: first defined).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.TinyIoc;

namespace Nancy
{
    public class DefaultNancyBootstrapper
    {
        private readonly object trava = new object();
        private readonly Pipelines pipelines = new Pipelines();
        private readonly NancyConventions conventions = new NancyConventions();
        private List<Tuple<Type, int, Rota>> rotas;

        protected TinyIoCContainer ApplicationContainer { get; } = new TinyIoCContainer();

        protected virtual void ConfigureApplicationContainer(TinyIoCContainer existingContainer)
        {
        }

        protected virtual void ConfigureConventions(NancyConventions nancyConventions)
        {
        }

        protected virtual void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
        }

        public void Initialise()
        {
            lock (trava)
            {
                if (rotas != null)
                    return;
                ConfigureApplicationContainer(ApplicationContainer);
                ConfigureConventions(conventions);
                ApplicationStartup(ApplicationContainer, pipelines);

                var tiposModulos = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => typeof(NancyModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters);
                rotas = new List<Tuple<Type, int, Rota>>();
                foreach (var tipo in tiposModulos)
                {
                    var modulo = (NancyModule)ApplicationContainer.Resolve(tipo);
                    rotas.AddRange(modulo.Rotas.Select((r, i) => Tuple.Create(tipo, i, r)));
                }
            }
        }

        internal Response Processar(NancyContext contexto)
        {
            Initialise();
            try
            {
                contexto.Response = pipelines.BeforeRequest.Executar(contexto)
                    ?? conventions.StaticContentsConventions.Select(c => c(contexto, AppDomain.CurrentDomain.BaseDirectory)).FirstOrDefault(r => r != null)
                    ?? ExecutarRota(contexto);
            }
            catch (Exception erro)
            {
                // When no error hook gives a result, this stub sends the exception's full text
                // back as a plain-text 500, whereas Nancy 1.x passes the 500 to its status code
                // handlers, which render an error page.
                contexto.Response = pipelines.OnError.Executar(contexto, erro)
                    ?? Response.TextoComo(erro.ToString(), "text/plain; charset=utf-8").WithStatus(HttpStatusCode.InternalServerError);
            }
            pipelines.AfterRequest.Executar(contexto);
            return contexto.Response;
        }

        private Response ExecutarRota(NancyContext contexto)
        {
            var metodo = contexto.Request.Method.ToUpperInvariant() == "HEAD" ? "GET" : contexto.Request.Method.ToUpperInvariant();
            var caminho = Rota.Segmentos(contexto.Request.Path);

            Tuple<Type, int, Rota> melhor = null;
            DynamicDictionary capturasMelhor = null;
            var pontosMelhor = -1;
            var outroMetodo = false;
            foreach (var rota in rotas)
            {
                var capturas = new DynamicDictionary();
                var pontos = rota.Item3.Casar(caminho, capturas);
                if (pontos < 0)
                    continue;
                if (rota.Item3.Metodo != metodo)
                {
                    outroMetodo = true;
                    continue;
                }
                if (pontos > pontosMelhor)
                {
                    melhor = rota;
                    capturasMelhor = capturas;
                    pontosMelhor = pontos;
                }
            }
            if (melhor == null)
                return outroMetodo ? HttpStatusCode.MethodNotAllowed : HttpStatusCode.NotFound;

            var modulo = (NancyModule)ApplicationContainer.Resolve(melhor.Item1);
            modulo.Context = contexto;
            contexto.Parametros = capturasMelhor;
            object retorno = modulo.Rotas[melhor.Item2].Acao(capturasMelhor);
            return Response.DoRetorno(retorno);
        }
    }

    internal static class RespostaStatus
    {
        public static Response WithStatus(this Response resposta, HttpStatusCode status)
        {
            resposta.StatusCode = status;
            return resposta;
        }
    }

    public class BeforePipeline
    {
        private readonly List<Func<NancyContext, Response>> itens = new List<Func<NancyContext, Response>>();

        public void AddItemToStartOfPipeline(Func<NancyContext, Response> item) => itens.Insert(0, item);

        public void AddItemToEndOfPipeline(Func<NancyContext, Response> item) => itens.Add(item);

        public static BeforePipeline operator +(BeforePipeline pipeline, Func<NancyContext, Response> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }

        /// <summary>The first response a hook gives ends the request before routing.</summary>
        internal Response Executar(NancyContext contexto) => itens.Select(i => i(contexto)).FirstOrDefault(r => r != null);
    }

    public class AfterPipeline
    {
        private readonly List<Action<NancyContext>> itens = new List<Action<NancyContext>>();

        public void AddItemToStartOfPipeline(Action<NancyContext> item) => itens.Insert(0, item);

        public void AddItemToEndOfPipeline(Action<NancyContext> item) => itens.Add(item);

        public static AfterPipeline operator +(AfterPipeline pipeline, Action<NancyContext> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }

        internal void Executar(NancyContext contexto) => itens.ForEach(i => i(contexto));
    }

    public class ErrorPipeline
    {
        private readonly List<Func<NancyContext, Exception, dynamic>> itens = new List<Func<NancyContext, Exception, dynamic>>();

        public void AddItemToStartOfPipeline(Func<NancyContext, Exception, dynamic> item) => itens.Insert(0, item);

        public void AddItemToEndOfPipeline(Func<NancyContext, Exception, dynamic> item) => itens.Add(item);

        public static ErrorPipeline operator +(ErrorPipeline pipeline, Func<NancyContext, Exception, dynamic> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }

        /// <summary>The first non-null result of a hook becomes the response; null from all of them means a 500.</summary>
        internal Response Executar(NancyContext contexto, Exception erro)
        {
            foreach (var item in itens)
            {
                object resultado = item(contexto, erro);
                if (resultado != null)
                    return Response.DoRetorno(resultado);
            }
            return null;
        }
    }
}

namespace Nancy.Bootstrapper
{
    public interface IPipelines
    {
        BeforePipeline BeforeRequest { get; set; }
        AfterPipeline AfterRequest { get; set; }
        ErrorPipeline OnError { get; set; }
    }

    public class Pipelines : IPipelines
    {
        public BeforePipeline BeforeRequest { get; set; } = new BeforePipeline();
        public AfterPipeline AfterRequest { get; set; } = new AfterPipeline();
        public ErrorPipeline OnError { get; set; } = new ErrorPipeline();
    }
}

namespace Nancy.Conventions
{
    public class NancyConventions
    {
        /// <summary>Each convention gives a response for a static file, or null; the second argument is the root folder.</summary>
        public IList<Func<NancyContext, string, Response>> StaticContentsConventions { get; } =
            new List<Func<NancyContext, string, Response>> { StaticContentConventionBuilder.AddDirectory("Content") };
    }

    public static class StaticContentConventionBuilder
    {
        /// <summary>Serves files under contentPath (default: requestedPath) for request paths starting with requestedPath.</summary>
        public static Func<NancyContext, string, Response> AddDirectory(string requestedPath, string contentPath = null, params string[] allowedExtensions)
        {
            var prefixo = "/" + requestedPath.Trim('/') + "/";
            return (contexto, raiz) =>
            {
                var caminho = contexto.Request.Path;
                if (!caminho.StartsWith(prefixo, StringComparison.OrdinalIgnoreCase))
                    return null;
                var pasta = Path.GetFullPath(Path.Combine(raiz, (contentPath ?? requestedPath).Replace('\\', '/').Trim('/')));
                var arquivo = Path.GetFullPath(Path.Combine(pasta, caminho.Substring(prefixo.Length)));
                if (!arquivo.StartsWith(pasta + Path.DirectorySeparatorChar) || !File.Exists(arquivo))
                    return null;
                if (allowedExtensions.Length > 0 && !allowedExtensions.Any(e => arquivo.EndsWith(e.StartsWith(".") ? e : "." + e, StringComparison.OrdinalIgnoreCase)))
                    return null;
                return FormatterExtensions.ArquivoComo(pasta, arquivo.Substring(pasta.Length + 1), null);
            };
        }
    }
}
