// Stand-in for SeasideResearch.LibCurlNet (package not served): the enum members Belririx.CURL uses,
// with libcurl's own numbers (curl.h) so they pass straight to libcurl.so.4.
namespace SeasideResearch.LibCurlNet
{
    /// <summary>
    /// Only CURLE_OK is named here, so any other libcurl result casts to an unnamed value whose
    /// ToString is a bare number, unlike LibCurlNet's full enum.
    /// </summary>
    public enum CURLcode
    {
        CURLE_OK = 0
    }

    public enum CURLinitFlag
    {
        CURL_GLOBAL_SSL = 1,
        CURL_GLOBAL_WIN32 = 2
    }

    public enum CURLINFO
    {
        CURLINFO_HTTP_CODE = 0x200002
    }

    public enum CURLINFOTYPE
    {
        CURLINFO_HEADER_OUT = 2,
        CURLINFO_SSL_DATA_IN = 5,
        CURLINFO_SSL_DATA_OUT = 6
    }

    public enum CURLhttpAuth : long
    {
        CURLAUTH_BASIC = 1,
        CURLAUTH_ANY = ~16L
    }

    public enum CURLoption
    {
        CURLOPT_INFILE = 10009,
        CURLOPT_URL = 10002,
        CURLOPT_PROXY = 10004,
        CURLOPT_USERPWD = 10005,
        CURLOPT_PROXYUSERPWD = 10006,
        CURLOPT_WRITEFUNCTION = 20011,
        CURLOPT_READFUNCTION = 20012,
        CURLOPT_TIMEOUT = 13,
        CURLOPT_HTTPHEADER = 10023,
        CURLOPT_SSLCERT = 10025,
        CURLOPT_VERBOSE = 41,
        CURLOPT_POST = 47,
        CURLOPT_FOLLOWLOCATION = 52,
        CURLOPT_SSL_VERIFYPEER = 64,
        CURLOPT_HEADERFUNCTION = 20079,
        CURLOPT_SSLCERTTYPE = 10086,
        CURLOPT_SSLKEY = 10087,
        CURLOPT_SSLKEYTYPE = 10088,
        CURLOPT_DEBUGFUNCTION = 20094,
        CURLOPT_HTTPAUTH = 107,
        CURLOPT_SSL_CTX_FUNCTION = 20108,
        CURLOPT_SSL_CTX_DATA = 10109,
        CURLOPT_PROXYAUTH = 111
    }
}
