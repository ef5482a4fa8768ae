// Stand-in for SeasideResearch.LibCurlNet (package not served): Curl.GlobalInit, as Belririx.CURL calls it,
// handed to the system libcurl (libcurl.so.4).
using System;
using System.Runtime.InteropServices;

namespace SeasideResearch.LibCurlNet
{
    public static class Curl
    {
        public static CURLcode GlobalInit(int flags)
        {
            return (CURLcode)NativeMethods.curl_global_init(flags);
        }
    }

    internal static class NativeMethods
    {
        private const string LIBCURL = "libcurl.so.4";

        // Option numbers from curl.h used inside this stand-in.
        internal const int CURLOPT_TIMEOUT_MS = 155;
        internal const int CURLOPT_POSTFIELDSIZE_LARGE = 30120;
        internal const int CURL_READFUNC_ABORT = 0x10000000;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate UIntPtr DataCallback(IntPtr buffer, UIntPtr size, UIntPtr nmemb, IntPtr userdata);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DebugCallback(IntPtr handle, int type, IntPtr data, UIntPtr size, IntPtr userdata);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int SslCtxCallback(IntPtr handle, IntPtr sslctx, IntPtr userdata);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_global_init(long flags);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr curl_easy_init();

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void curl_easy_cleanup(IntPtr handle);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_easy_perform(IntPtr handle);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_easy_setopt(IntPtr handle, int option, long value);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_easy_setopt(IntPtr handle, int option, IntPtr value);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_easy_setopt(IntPtr handle, int option, [MarshalAs(UnmanagedType.LPStr)] string value);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int curl_easy_getinfo(IntPtr handle, int info, out long value);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr curl_slist_append(IntPtr list, [MarshalAs(UnmanagedType.LPStr)] string value);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void curl_slist_free_all(IntPtr list);
    }
}
