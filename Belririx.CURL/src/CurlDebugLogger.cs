/*
 * Collects libcurl's verbose trace into one string for logging after a failure. It skips raw TLS
 * data and masks credential headers in outgoing header text. DebugAsString stays null until
 * something has been appended.
 */
using System.Text;
using System.Text.RegularExpressions;
using SeasideResearch.LibCurlNet;

namespace Belririx.CURL
{
    public class CurlDebugLogger
    {
        private readonly StringBuilder debug = new StringBuilder();

        public string DebugAsString {
            get {
                if (debug.Length > 0)
                {
                    return debug.ToString();
                }

                return null;
            }
        }

        public void HandleDebug(CURLINFOTYPE infoType, string msg, object extraData)
        {
            switch (infoType)
            {
                case CURLINFOTYPE.CURLINFO_SSL_DATA_IN:
                case CURLINFOTYPE.CURLINFO_SSL_DATA_OUT:
                    // Ignoring
                    break;

                case CURLINFOTYPE.CURLINFO_HEADER_OUT:
                    // The match is case-insensitive and runs line by line, so
                    // "Proxy-Authorization: Basic xyz" becomes "Proxy-Authorization: ***": the
                    // header name is kept and its value is hidden.
                    debug.Append(msg == null
                        ? null
                        : Regex.Replace(msg, @"(?im)^((?:Proxy-)?Authorization:)[^\r\n]*", "$1 ***"));
                    break;

                default:
                    debug.Append(msg);
                    break;
            }
        }
    }
}
