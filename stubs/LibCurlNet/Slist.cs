// Stand-in for SeasideResearch.LibCurlNet (package not served): Slist.Append, as Belririx.CURL calls it,
// over libcurl's curl_slist; freed by the garbage collector, as the callers expect.
using System;

namespace SeasideResearch.LibCurlNet
{
    public class Slist
    {
        internal IntPtr Handle { get; private set; }

        public void Append(string texto)
        {
            var novo = NativeMethods.curl_slist_append(Handle, texto);
            if (novo != IntPtr.Zero)
            {
                Handle = novo;
            }
        }

        ~Slist()
        {
            if (Handle != IntPtr.Zero)
            {
                NativeMethods.curl_slist_free_all(Handle);
            }
        }
    }
}
