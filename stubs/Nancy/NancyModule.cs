// Stand-in for Nancy 1.x (package not served): NancyModule with its module path and the Get/Post/Put/Delete route
// builders set by indexer (Get["/x/{id}"] = p => ...), plus what a route handler reads: Context, Request, the
// Response formatter, ModelValidationResult and ValidatorLocator.
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Validation;

namespace Nancy
{
    public interface INancyModule
    {
        string ModulePath { get; }
        NancyContext Context { get; set; }
        Request Request { get; }
        ModelValidationResult ModelValidationResult { get; set; }
        IModelValidatorLocator ValidatorLocator { get; }
    }

    public abstract class NancyModule : INancyModule
    {
        internal readonly List<Rota> Rotas = new List<Rota>();

        protected NancyModule() : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath ?? string.Empty;
            Get = new RouteBuilder("GET", this);
            Post = new RouteBuilder("POST", this);
            Put = new RouteBuilder("PUT", this);
            Delete = new RouteBuilder("DELETE", this);
            Response = new FormatadorResposta(this);
            ValidatorLocator = new DefaultValidatorLocator();
            ModelValidationResult = new ModelValidationResult(Enumerable.Empty<ModelValidationError>());
        }

        public string ModulePath { get; }
        public RouteBuilder Get { get; }
        public RouteBuilder Post { get; }
        public RouteBuilder Put { get; }
        public RouteBuilder Delete { get; }
        public NancyContext Context { get; set; }
        public Request Request => Context?.Request;
        public IResponseFormatter Response { get; }
        public ModelValidationResult ModelValidationResult { get; set; }
        public IModelValidatorLocator ValidatorLocator { get; set; }

        public class RouteBuilder
        {
            private readonly string method;
            private readonly NancyModule parentModule;

            public RouteBuilder(string method, NancyModule parentModule)
            {
                this.method = method;
                this.parentModule = parentModule;
            }

            /// <summary>Adds a route at the module path plus this path.</summary>
            public Func<dynamic, dynamic> this[string path]
            {
                set { parentModule.Rotas.Add(new Rota(method, parentModule.ModulePath, path, value)); }
            }
        }
    }

    /// <summary>
    /// One route: its segments are literals (case-insensitive), {name} captures, {name?} optional captures or
    /// {name:int|long|decimal|bool|guid|alpha} typed captures. Empty segments (leading/trailing slashes) are ignored.
    /// </summary>
    internal class Rota
    {
        private readonly string[] segmentos;

        public Rota(string metodo, string caminhoModulo, string caminho, Func<dynamic, dynamic> acao)
        {
            Metodo = metodo;
            Acao = acao;
            segmentos = Segmentos(caminhoModulo + "/" + caminho);
        }

        public string Metodo { get; }
        public Func<dynamic, dynamic> Acao { get; }

        public static string[] Segmentos(string caminho) =>
            caminho.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>Score of the match (higher is more specific), or -1 when the path does not match.</summary>
        public int Casar(string[] caminho, DynamicDictionary capturas)
        {
            var pontos = 0;
            var i = 0;
            foreach (var segmento in segmentos)
            {
                var captura = segmento.StartsWith("{") && segmento.EndsWith("}");
                if (!captura)
                {
                    if (i >= caminho.Length || !string.Equals(segmento, caminho[i], StringComparison.OrdinalIgnoreCase))
                        return -1;
                    pontos += 4;
                    i++;
                    continue;
                }

                var nome = segmento.Substring(1, segmento.Length - 2);
                var opcional = nome.EndsWith("?");
                // A default value ({id?7}) or a greedy capture ({path*}) is not parsed in this
                // stub. The whole text, such as "id?7" or "path*", becomes the name of a required
                // single-segment capture. Nancy treats these as an optional capture with a default
                // and a capture across several segments.
                var partes = nome.TrimEnd('?').Split(':');
                if (i >= caminho.Length)
                {
                    if (!opcional) return -1;
                    pontos += 1;
                    continue;
                }
                if (partes.Length > 1 && !Restricao(partes[1], caminho[i]))
                    return -1;
                capturas[partes[0]] = caminho[i];
                pontos += partes.Length > 1 ? 3 : 2;
                i++;
            }
            return i == caminho.Length ? pontos : -1;
        }

        private static bool Restricao(string restricao, string valor)
        {
            long inteiro;
            decimal numero;
            bool logico;
            Guid guid;
            switch (restricao.ToLowerInvariant())
            {
                case "int": int n; return int.TryParse(valor, out n);
                case "long": return long.TryParse(valor, out inteiro);
                case "decimal": return decimal.TryParse(valor, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numero);
                case "bool": return bool.TryParse(valor, out logico);
                case "guid": return Guid.TryParse(valor, out guid);
                case "alpha": return valor.All(char.IsLetter);
                // Any other constraint name, such as datetime, min, max or length, accepts every
                // value in this stub. Nancy checks the value against each of those constraints.
                default: return true;
            }
        }
    }
}
