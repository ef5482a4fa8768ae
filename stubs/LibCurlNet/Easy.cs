// Stand-in for SeasideResearch.LibCurlNet (package not served): the Easy handle as Belririx.CURL uses it
// (SetOpt, Perform, GetInfo and the callback delegates), over libcurl's easy interface in libcurl.so.4.
// The callbacks' extra data (CURLOPT_INFILE, CURLOPT_SSL_CTX_DATA) stays on the managed side.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SeasideResearch.LibCurlNet
{
    public class Easy : IDisposable
    {
        public delegate void DebugFunction(CURLINFOTYPE infoType, string message, object extraData);
        public delegate int HeaderFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate int WriteFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate int ReadFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate CURLcode SSLContextFunction(SSLContext ctx, object extraData);

        private IntPtr handle;

        private DebugFunction debugFunction;
        private HeaderFunction headerFunction;
        private WriteFunction writeFunction;
        private ReadFunction readFunction;
        private SSLContextFunction sslContextFunction;
        private object readData;
        private object sslContextData;
        private Slist httpHeader;
        private bool post;

        // Kept in fields so the function pointers given to libcurl stay alive with the handle.
        private readonly NativeMethods.DebugCallback nativeDebug;
        private readonly NativeMethods.DataCallback nativeHeader;
        private readonly NativeMethods.DataCallback nativeWrite;
        private readonly NativeMethods.DataCallback nativeRead;
        private readonly NativeMethods.SslCtxCallback nativeSslCtx;

        public Easy()
        {
            handle = NativeMethods.curl_easy_init();
            nativeDebug = OnDebug;
            nativeHeader = OnHeader;
            nativeWrite = OnWrite;
            nativeRead = OnRead;
            nativeSslCtx = OnSslCtx;
        }

        public CURLcode SetOpt(CURLoption option, object value)
        {
            switch (option)
            {
                case CURLoption.CURLOPT_DEBUGFUNCTION:
                    debugFunction = (DebugFunction)value;
                    return SetFunction(option, nativeDebug);
                case CURLoption.CURLOPT_HEADERFUNCTION:
                    headerFunction = (HeaderFunction)value;
                    return SetFunction(option, nativeHeader);
                case CURLoption.CURLOPT_WRITEFUNCTION:
                    writeFunction = (WriteFunction)value;
                    return SetFunction(option, nativeWrite);
                case CURLoption.CURLOPT_READFUNCTION:
                    readFunction = (ReadFunction)value;
                    return SetFunction(option, nativeRead);
                case CURLoption.CURLOPT_SSL_CTX_FUNCTION:
                    sslContextFunction = (SSLContextFunction)value;
                    return SetFunction(option, nativeSslCtx);
                case CURLoption.CURLOPT_INFILE:
                    readData = value;
                    return CURLcode.CURLE_OK;
                case CURLoption.CURLOPT_SSL_CTX_DATA:
                    sslContextData = value;
                    return CURLcode.CURLE_OK;
                case CURLoption.CURLOPT_HTTPHEADER:
                    httpHeader = (Slist)value;
                    return (CURLcode)NativeMethods.curl_easy_setopt(handle, (int)option, httpHeader == null ? IntPtr.Zero : httpHeader.Handle);
            }

            if (value is string)
            {
                return (CURLcode)NativeMethods.curl_easy_setopt(handle, (int)option, (string)value);
            }

            if (value is double && option == CURLoption.CURLOPT_TIMEOUT)
            {
                // Seconds as a double: passed to libcurl in milliseconds.
                return (CURLcode)NativeMethods.curl_easy_setopt(handle, NativeMethods.CURLOPT_TIMEOUT_MS, (long)Math.Round((double)value * 1000));
            }

            var numero = value is bool ? ((bool)value ? 1L : 0L) : Convert.ToInt64(value);
            if (option == CURLoption.CURLOPT_POST)
            {
                post = numero != 0;
            }

            return (CURLcode)NativeMethods.curl_easy_setopt(handle, (int)option, numero);
        }

        public CURLcode Perform()
        {
            // A POST body read through the read function from a stream of known length is sent with
            // that length (Content-Length), not chunked.
            var stream = readData as Stream;
            if (post && stream != null && stream.CanSeek)
            {
                NativeMethods.curl_easy_setopt(handle, NativeMethods.CURLOPT_POSTFIELDSIZE_LARGE, stream.Length - stream.Position);
            }

            return (CURLcode)NativeMethods.curl_easy_perform(handle);
        }

        public CURLcode GetInfo(CURLINFO info, ref int value)
        {
            long resultado;
            var codigo = (CURLcode)NativeMethods.curl_easy_getinfo(handle, (int)info, out resultado);
            value = (int)resultado;
            return codigo;
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                NativeMethods.curl_easy_cleanup(handle);
                handle = IntPtr.Zero;
            }
        }

        private CURLcode SetFunction(CURLoption option, Delegate funcao)
        {
            return (CURLcode)NativeMethods.curl_easy_setopt(handle, (int)option, Marshal.GetFunctionPointerForDelegate(funcao));
        }

        // An exception must not cross back into libcurl: a failing callback stops the transfer instead.
        private int OnDebug(IntPtr curl, int type, IntPtr data, UIntPtr size, IntPtr userdata)
        {
            try
            {
                var bytes = new byte[(int)size];
                Marshal.Copy(data, bytes, 0, bytes.Length);
                debugFunction?.Invoke((CURLINFOTYPE)type, Encoding.UTF8.GetString(bytes), null);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Header and write callbacks always get null as extraData in this stub, unlike LibCurlNet,
        /// which passes them the object set with CURLOPT_HEADERDATA or CURLOPT_WRITEDATA.
        /// </summary>
        private UIntPtr OnHeader(IntPtr buffer, UIntPtr size, UIntPtr nmemb, IntPtr userdata)
        {
            return Entregar((buf, s, n) => headerFunction(buf, s, n, null), buffer, size, nmemb, 0);
        }

        private UIntPtr OnWrite(IntPtr buffer, UIntPtr size, UIntPtr nmemb, IntPtr userdata)
        {
            return Entregar((buf, s, n) => writeFunction(buf, s, n, null), buffer, size, nmemb, 0);
        }

        private static UIntPtr Entregar(Func<byte[], int, int, int> funcao, IntPtr buffer, UIntPtr size, UIntPtr nmemb, int erro)
        {
            try
            {
                var s = (int)size;
                var n = (int)nmemb;
                var bytes = new byte[s * n];
                Marshal.Copy(buffer, bytes, 0, bytes.Length);
                return new UIntPtr(unchecked((ulong)funcao(bytes, s, n)));
            }
            catch
            {
                return new UIntPtr((uint)erro);
            }
        }

        private UIntPtr OnRead(IntPtr buffer, UIntPtr size, UIntPtr nmemb, IntPtr userdata)
        {
            try
            {
                var s = (int)size;
                var n = (int)nmemb;
                var bytes = new byte[s * n];
                var lidos = readFunction(bytes, s, n, readData);
                Marshal.Copy(bytes, 0, buffer, lidos);
                return new UIntPtr((uint)lidos);
            }
            catch
            {
                return new UIntPtr((uint)NativeMethods.CURL_READFUNC_ABORT);
            }
        }

        private int OnSslCtx(IntPtr curl, IntPtr sslctx, IntPtr userdata)
        {
            try
            {
                return (int)sslContextFunction(new SSLContext(sslctx), sslContextData);
            }
            catch
            {
                // CURLE_ABORTED_BY_CALLBACK
                return 42;
            }
        }
    }
}
