// Stand-in for Mindscape.Raygun4Net (an error-reporting web service; package not served): RaygunClient's send
// methods write the exception, tags and custom data to the log (logger "Mindscape.Raygun4Net.RaygunClient") and
// send nothing anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace Mindscape.Raygun4Net
{
    public class RaygunClient
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(RaygunClient));

        public void Send(Exception exception, IList<string> tags, IDictionary userCustomData)
        {
            var dados = userCustomData == null ? "" : string.Join("; ", userCustomData.Keys.Cast<object>().Select(k => k + "=" + userCustomData[k]));
            logger.Error(string.Format("Relatório de erro (não enviado). Tags: [{0}]. Dados: {1}", string.Join(", ", tags ?? new string[0]), dados), exception);
        }

        public void SendInBackground(Exception exception, IList<string> tags, IDictionary userCustomData) =>
            Send(exception, tags, userCustomData);
    }
}
