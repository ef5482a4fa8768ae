/*
 * Nancy module under "propaganda" that serves a banner and a purchase URL from
 * GerenciadorPropaganda. The first request that succeeds downloads the banner from the manager's
 * URL and stores the Response in a static field. Every later request, in any module instance,
 * reuses that Response without a network call. A failure in either route falls back to a bundled
 * image or to a do-nothing purchase link.
 */
using System;
using System.IO;
using System.Net;
using Belririx.Core._4._0.Extensions;
using Nancy;
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Models.ControleCadastral;
using PontoDeVenda.Executor.Servicos.ControleCadastral;
using Varejo.Core.Excecoes;
using Varejo.Core.Extensions;
using Varejo.Nancy.Responses;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Dominio.ControleCadastral;
using PontoDeVenda.Executor.Servicos.Propaganda;

namespace PontoDeVenda.Executor.Modules
{
    public class PropagandaModule : VarejoBaseModule
    {
        /// <summary>
        /// Static, so it outlives each per-request module instance. It stays null until a download
        /// succeeds, and nothing here clears it.
        /// </summary>
        public static Response CacheConteudo;

        public PropagandaModule(GerenciadorPropaganda gerenciadorPropaganda) : base("propaganda")
		{
			this.Get["/", Transacao.Nao] =_ =>
			{
                try 
                {
                    // Downloads only while nothing is cached. A failed attempt leaves the field
                    // null, so the next request tries again.
                    if(CacheConteudo == null)
                    {
                        var request = WebRequest.Create(gerenciadorPropaganda.ObterUrlBanner());
                        var stream = request.GetResponse().GetResponseStream();
                        
                        // The whole body is read into memory and served with the content type of
                        // the remote response.
                        CacheConteudo = Response.AsStream(stream.ToByteArray(), request.GetResponse().ContentType);
                    }

                    return CacheConteudo; 
                }
                catch(Exception)
                {
                    // Any exception, such as a bad URL or a network error, serves the local banner
                    // image; this fallback is not cached.
                    return Response.AsImage("Static\\assets\\imagens\\bg-banner.jpg");
                }
			};

            this.Get["/compra"] = _ =>             
            {
                try 
                {
                    return ResultadoOperacao.ComSucesso(gerenciadorPropaganda.ObterUrlCompra());
                }
                catch(Exception)
                {
                    // Failure still yields a success result, with a javascript:void(0) URL so the
                    // purchase link does nothing.
                    return ResultadoOperacao.ComSucesso(new UrlCompraResponseModel() { Url = "javascript:void(0)"});
                }
            };
		}
    }
}
