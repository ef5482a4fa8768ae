using System;
using System.Collections;
using Mindscape.Raygun4Net;

namespace PontoDeVenda.Executor.Raygun
{
    /// <summary>
    /// Hands an error, its extra data and tags to the Raygun client.
    /// </summary>
    public static class RaygunVarejo
    {
        public static void Enviar(Exception excecao, IDictionary dadosErro, params string[] tags)
        {
            new RaygunClient().SendInBackground(excecao, tags, dadosErro);
        }
    }
}
