// Stand-in for Nancy 1.x (package not served): the request side - HttpStatusCode, NancyContext, Request with its
// Url, Headers, Query, Form, Files and Body (kept in memory so a model can be bound from it more than once).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Nancy
{
    public enum HttpStatusCode
    {
        OK = 200,
        Created = 201,
        NoContent = 204,
        MovedPermanently = 301,
        SeeOther = 303,
        NotModified = 304,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        MethodNotAllowed = 405,
        Conflict = 409,
        UnprocessableEntity = 422,
        InternalServerError = 500,
        NotImplemented = 501,
        ServiceUnavailable = 503
    }

    public class NancyContext
    {
        public Request Request { get; set; }

        public Response Response { get; set; }

        /// <summary>Route captures of the matched route, read by model binding.</summary>
        internal DynamicDictionary Parametros { get; set; } = new DynamicDictionary();
    }

    public class Url
    {
        /// <summary>
        /// A new Url has null parts in this stub, so ToString on a bare Url gives "://". Nancy's
        /// Url starts with scheme http and empty strings.
        /// </summary>
        public string Scheme { get; set; }
        public string HostName { get; set; }
        public int? Port { get; set; }
        public string BasePath { get; set; }
        public string Path { get; set; }
        public string Query { get; set; }

        public override string ToString() =>
            Scheme + "://" + HostName + (Port.HasValue ? ":" + Port : "") + BasePath + Path + Query;
    }

    public class HttpFile
    {
        public HttpFile(string contentType, string name, Stream value, string key)
        {
            ContentType = contentType;
            Name = name;
            Value = value;
            Key = key;
        }

        public string ContentType { get; }

        /// <summary>The file name the client sent.</summary>
        public string Name { get; }

        /// <summary>The form field name.</summary>
        public string Key { get; }

        public Stream Value { get; }
    }

    public class RequestHeaders : IEnumerable<KeyValuePair<string, IEnumerable<string>>>
    {
        private readonly Dictionary<string, IEnumerable<string>> cabecalhos;

        public RequestHeaders(IDictionary<string, IEnumerable<string>> cabecalhos)
        {
            this.cabecalhos = new Dictionary<string, IEnumerable<string>>(cabecalhos, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Values of one header; empty when the request has none.</summary>
        public IEnumerable<string> this[string name]
        {
            get
            {
                IEnumerable<string> valores;
                return cabecalhos.TryGetValue(name, out valores) ? valores : Enumerable.Empty<string>();
            }
        }

        /// <summary>Encodings named in Accept-Encoding, without their ";q=" weights.</summary>
        public IEnumerable<string> AcceptEncoding =>
            this["Accept-Encoding"].SelectMany(v => v.Split(','))
                .Select(v => v.Split(';')[0].Trim())
                .Where(v => v.Length > 0);

        public IEnumerator<KeyValuePair<string, IEnumerable<string>>> GetEnumerator() => cabecalhos.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Request
    {
        public Request(string method, Url url, RequestHeaders headers, Stream body, DynamicDictionary query,
            DynamicDictionary form, IEnumerable<HttpFile> files)
        {
            // Nothing is checked here, whereas Nancy's Request throws on an empty method or a null
            // url.
            Method = method;
            Url = url;
            Headers = headers;
            Body = body;
            QueryDicionario = query;
            FormDicionario = form;
            Files = files;
        }

        public string Method { get; }
        public Url Url { get; }
        public string Path => Url.Path;
        public RequestHeaders Headers { get; }
        public Stream Body { get; }
        public dynamic Query => QueryDicionario;
        public dynamic Form => FormDicionario;
        internal DynamicDictionary QueryDicionario { get; }
        internal DynamicDictionary FormDicionario { get; }
        public IEnumerable<HttpFile> Files { get; }
    }
}
