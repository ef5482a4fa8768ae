/*
 * Acts as the libcurl read callback for the upload body. It reads up to size × nmemb bytes from
 * the Stream passed as extraData, and a return of 0 ends the body.
 */
using System.IO;
using System.Reflection;
using log4net;
using SeasideResearch.LibCurlNet;

namespace Belririx.CURL
{
    public class CurlDataReader
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public int HandleRead(byte[] buf, int size, int nmemb, object extraData)
        { 
            var stream = (Stream)extraData;
            int count;

            count = stream.Read(buf, 0, size * nmemb);

            return count;
        }
    }
}
