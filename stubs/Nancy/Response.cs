// Stand-in for Nancy 1.x (package not served): the response side - Response (with the implicit conversions from
// status code, int and string), WithHeader, the module's Response formatter (AsFile, AsImage, AsText), and
// Nancy.Responses JsonResponse / DefaultJsonSerializer (Newtonsoft; camelCase unless JsonSettings.RetainCasing) /
// StreamResponse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Nancy.Json;
using Nancy.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy
{
    public class Response
    {
        public Response()
        {
            StatusCode = HttpStatusCode.OK;
            ContentType = "text/html";
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Contents = s => { };
        }

        public HttpStatusCode StatusCode { get; set; }
        public string ContentType { get; set; }
        public IDictionary<string, string> Headers { get; set; }
        public Action<Stream> Contents { get; set; }

        public static implicit operator Response(HttpStatusCode statusCode) => new Response { StatusCode = statusCode };

        public static implicit operator Response(int statusCode) => new Response { StatusCode = (HttpStatusCode)statusCode };

        public static implicit operator Response(string contents) => TextoComo(contents, "text/html; charset=utf-8");

        internal static Response TextoComo(string texto, string contentType)
        {
            var bytes = Encoding.UTF8.GetBytes(texto ?? "");
            var resposta = new Response { ContentType = contentType, Contents = s => s.Write(bytes, 0, bytes.Length) };
            resposta.Headers["Content-Length"] = bytes.Length.ToString();
            return resposta;
        }

        /// <summary>What a route's return value becomes: a Response as it is, a status code, text, or any other object as JSON.</summary>
        internal static Response DoRetorno(object retorno)
        {
            if (retorno == null) return new Response();
            if (retorno is Response) return (Response)retorno;
            if (retorno is HttpStatusCode) return (HttpStatusCode)retorno;
            if (retorno is int) return (int)retorno;
            if (retorno is string) return (string)retorno;
            // Any other object always becomes JSON in this stub, whereas Nancy negotiates the
            // format from the request's Accept header.
            return new JsonResponse(retorno, new DefaultJsonSerializer());
        }
    }

    public static class ResponseExtensions
    {
        public static Response WithHeader(this Response response, string header, string value)
        {
            response.Headers[header] = value;
            return response;
        }
    }

    public interface ISerializer
    {
        bool CanSerialize(string contentType);
        void Serialize<TModel>(string contentType, TModel model, Stream outputStream);
    }

    /// <summary>The module's Response property; the As* extensions below build responses through it.</summary>
    public interface IResponseFormatter
    {
        NancyContext Context { get; }

        /// <summary>Folder that relative file paths start from: the program's base directory.</summary>
        string RootPath { get; }
    }

    internal class FormatadorResposta : IResponseFormatter
    {
        private readonly INancyModule modulo;

        public FormatadorResposta(INancyModule modulo)
        {
            this.modulo = modulo;
        }

        public NancyContext Context => modulo.Context;

        public string RootPath => AppDomain.CurrentDomain.BaseDirectory;
    }

    public static class FormatterExtensions
    {
        public static Response AsFile(this IResponseFormatter formatter, string applicationRelativeFilePath) =>
            ArquivoComo(formatter.RootPath, applicationRelativeFilePath, null);

        public static Response AsImage(this IResponseFormatter formatter, string applicationRelativeFilePath) =>
            ArquivoComo(formatter.RootPath, applicationRelativeFilePath, null);

        public static Response AsText(this IResponseFormatter formatter, string contents, string contentType) =>
            Response.TextoComo(contents, contentType);

        /// <summary>A file under the root folder (back slashes allowed); 404 when it is not there.</summary>
        internal static Response ArquivoComo(string raiz, string caminhoRelativo, string contentType)
        {
            // A path whose ".." leads outside the root folder is still served here, while Nancy's
            // file response gives 404 for it. No ETag or Last-Modified header is set either,
            // though Nancy's file response adds both.
            var caminho = Path.Combine(raiz, caminhoRelativo.Replace('\\', '/').TrimStart('/'));
            if (!File.Exists(caminho))
                return HttpStatusCode.NotFound;

            var resposta = new Response
            {
                ContentType = contentType ?? TipoMime(caminho),
                Contents = s => { using (var arquivo = File.OpenRead(caminho)) arquivo.CopyTo(s); }
            };
            resposta.Headers["Content-Length"] = new FileInfo(caminho).Length.ToString();
            return resposta;
        }

        private static readonly Dictionary<string, string> Mimes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" }, { ".js", "application/x-javascript" },
            { ".json", "application/json" }, { ".xml", "application/xml" }, { ".txt", "text/plain" }, { ".png", "image/png" },
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" }, { ".bmp", "image/bmp" },
            { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" }, { ".pdf", "application/pdf" }, { ".zip", "application/zip" },
            { ".woff", "application/font-woff" }, { ".woff2", "font/woff2" }, { ".ttf", "application/x-font-ttf" },
            { ".eot", "application/vnd.ms-fontobject" }, { ".map", "application/json" }
        };

        internal static string TipoMime(string caminho)
        {
            string mime;
            return Mimes.TryGetValue(Path.GetExtension(caminho), out mime) ? mime : "application/octet-stream";
        }
    }
}

namespace Nancy.Json
{
    public static class JsonSettings
    {
        /// <summary>False (the default): property names go out in camelCase.</summary>
        public static bool RetainCasing { get; set; }
    }
}

namespace Nancy.Responses
{
    public class DefaultJsonSerializer : ISerializer
    {
        public bool CanSerialize(string contentType) => contentType != null && contentType.Contains("json");

        /// <summary>
        /// This stub writes JSON with Newtonsoft.Json. Nancy's own DefaultJsonSerializer uses
        /// Nancy's built-in JavaScriptSerializer and also reads JsonSettings such as MaxJsonLength
        /// and Converters, which this stub does not have.
        /// </summary>
        public void Serialize<TModel>(string contentType, TModel model, Stream outputStream)
        {
            var configuracao = new JsonSerializerSettings();
            if (!JsonSettings.RetainCasing)
                configuracao.ContractResolver = new CamelCasePropertyNamesContractResolver();
            using (var escritor = new StreamWriter(outputStream, new UTF8Encoding(false), 4096, true))
                JsonSerializer.Create(configuracao).Serialize(escritor, model);
        }
    }

    public class JsonResponse : Response
    {
        public JsonResponse(object model, ISerializer serializer)
        {
            ContentType = "application/json; charset=utf-8";
            Contents = s => serializer.Serialize(ContentType, model, s);
        }
    }

    public class StreamResponse : Response
    {
        public StreamResponse(Func<Stream> source, string contentType)
        {
            ContentType = contentType;
            Contents = s => { using (var origem = source()) origem.CopyTo(s); };
        }
    }
}
