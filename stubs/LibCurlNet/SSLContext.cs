// Stand-in for SeasideResearch.LibCurlNet (package not served): the SSL context handed to an
// Easy.SSLContextFunction (libcurl's SSL_CTX pointer).
using System;

namespace SeasideResearch.LibCurlNet
{
    public class SSLContext
    {
        internal SSLContext(IntPtr contexto)
        {
            Contexto = contexto;
        }

        internal IntPtr Contexto { get; private set; }
    }
}
