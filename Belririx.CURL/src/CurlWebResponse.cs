/*
 * Presents a Resposta as a read-only WebResponse and casts the integer status to HttpStatusCode,
 * so 404 becomes NotFound. Setters are ignored, ContentType is fixed, and Headers returns a new
 * empty collection on each call.
 */
using System.IO;
using System.Net;

namespace Belririx.CURL
{
    public class CurlWebResponse : WebResponse
    {
        public HttpStatusCode StatusCode { get; private set; }

        private readonly byte[] content;

        public CurlWebResponse(Resposta resposta)
        {
            content = resposta.Conteudo;
            StatusCode = (HttpStatusCode)resposta.CodigoResposta;
        }

        public override Stream GetResponseStream()
        {
            // Each call returns a new stream at position 0, so the body can be read more than
            // once, and a null body reads as empty.
            return new MemoryStream(content ?? new byte[0]);
        }

        public override long ContentLength
        {
            get
            {
                return content.LongLength;
            }
            set
            {
            }
        }

        public override string ContentType
        {
            get
            {
                return "application/soap+xml";
            }
            set
            {
            }
        }

        public override WebHeaderCollection Headers
        {
            get { return new WebHeaderCollection(); }
        }
    }
}
