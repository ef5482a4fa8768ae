using System;
using System.Collections;
using System.Reflection;
using Belririx.NHibernate;
using log4net;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.TinyIoc;
using PontoDeVenda.Executor.TinyIoC;
using Varejo.Core.Estatisticas;
using Varejo.Core.Excecoes;
using Varejo.Nancy;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Sistema
{
    /// <summary>
    /// Builds the executor's Nancy application: the installers and the AutoMapper maps when the
    /// container is set up; a domain error (ErroVarejoException) answers as a failed
    /// ResultadoOperacao, any other error goes to IEnviadorErros; responses are gzipped when the
    /// client accepts it; the thread's database sessions are closed after each request; static files
    /// come from Static and Content.
    /// </summary>
    public class VarejoBootstrapper : DefaultNancyBootstrapper
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void ConfigureApplicationContainer(TinyIoCContainer container)
        {
            base.ConfigureApplicationContainer(container);
            TinyIoCInstaller.Instalar(container);
            ConfiguradorAutoMapper.Configurar();
            VarejoGratuitoMetricas.Inicializar();
        }

        protected override void ConfigureConventions(NancyConventions nancyConventions)
        {
            base.ConfigureConventions(nancyConventions);
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("Static"));
        }

        protected override void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
            base.ApplicationStartup(container, pipelines);
            pipelines.OnError += (contexto, erro) => TratarErro(container, contexto, erro);
            pipelines.AfterRequest += contexto => new CompactadorGzipNancy().Compactar(contexto);
            // Routes without a transaction read through the thread's session; closed here, it never
            // carries cached entities into the next request served by the same pool thread.
            pipelines.AfterRequest += contexto => NHibernateSessionFactory.CloseAllSessions();
        }

        private static object TratarErro(TinyIoCContainer container, NancyContext contexto, Exception erro)
        {
            var erroVarejo = erro as ErroVarejoException;
            if (erroVarejo != null)
                return ResultadoOperacao.ComFalha(new ErroOperacao(erroVarejo.ErroVarejo));

            logger.Error(string.Format("Erro em {0} {1}", contexto.Request.Method, contexto.Request.Path), erro);
            container.Resolve<IEnviadorErros>().Enviar(erro, new Hashtable { { "Metodo", contexto.Request.Method }, { "Url", contexto.Request.Path } }, "Executor");
            return null;
        }
    }
}
