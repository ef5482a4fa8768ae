/*
 * HTTP contract for posting an object to a path and getting back its status code, fetching a
 * response with string query parameters, and authenticating.
 */
using Newtonsoft.Json;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace PontoDeVenda.IntegracaoGalnovan.Envio
{
    internal interface IComunicadorHttp
    {
        HttpStatusCode Enviar(string caminho, object dados);

        HttpWebResponse Obter(string caminho, IDictionary<string, string> parametros);
        
        void Autenticar();
    }
}
