/*
 * Accumulates a libcurl response in memory. HandleHeader and HandleWrite serve as the header and
 * write callbacks, each appending size × nmemb bytes to its own MemoryStream, and the string
 * properties decode what has accumulated as UTF-8. The buffers only grow, so one instance serves
 * one transfer.
 */
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using SeasideResearch.LibCurlNet;

namespace Belririx.CURL
{
    public class CurlDataWriter
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly MemoryStream header = new MemoryStream();

        public MemoryStream Header
        {
            get { return header; }
        }

        public string HeaderAsString
        {
            get
            {
                if (Header != null)
                {
                    return Encoding.UTF8.GetString(header.ToArray());
                }

                return null;
            }
        }

        private readonly MemoryStream written = new MemoryStream();

        public MemoryStream Written
        {
            get { return written; }
        }

        public string WrittenAsString
        {
            get
            {
                if (Written != null)
                {
                    return Encoding.UTF8.GetString(written.ToArray());
                }

                return null;
            }
        }
        public int HandleHeader(byte[] buf, int size, int nmemb, object extradata)
        {
            // For example, size 1 and nmemb 512 means 512 bytes are copied and 512 is reported.
            var realsize = size * nmemb;

            header.Write(buf, 0, realsize);

            // Reporting the full count tells libcurl that every byte was taken; any other value
            // makes libcurl abort the transfer.
            return realsize;
        }

        public int HandleWrite(byte[] buf, int size, int nmemb, object extradata)
        {
            var realsize = size * nmemb;

            written.Write(buf, 0, realsize);

            return realsize;
        }
    }
}
