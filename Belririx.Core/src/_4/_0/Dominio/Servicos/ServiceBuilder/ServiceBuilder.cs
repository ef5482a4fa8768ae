using Castle.Windsor;
using log4net;
using System;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    /// <summary>
    /// Classe responsável por montar o serviço estabelecendo as regras de negócio e suas frequências
    /// </summary>
    public abstract class ServiceBuilder<T>
    {
        /// <summary>
        /// Hooks unhandled exceptions in the whole application domain to the executor's logging
        /// handler.
        /// </summary>
        public ServiceBuilder(IExecutorServico<T> executorServico)
        {
            Servico = executorServico;
            AppDomain.CurrentDomain.UnhandledException += Servico.ErroNaoTratado;
        }

        /// <summary>
        /// Inicializa o NHibernate
        /// </summary>
        public abstract void InicializarNHibernate();

        /// <summary>
        /// Inicializa o Repositório
        /// </summary>
        public abstract void InicializarRepositorio();

        /// <summary>
        /// Carrega as empresas a qual a camada serviço será responsável
        /// </summary>
        public abstract void CarregarEmpresasParaOServico();

        /// <summary>
        /// Confgiura os mapeamentos de DTO
        /// </summary>
        public abstract void ConfigurarMapeamentosDTO();

        /// <summary>
        /// Configura o windsor que será responsável por injetar os componentes do framework
        /// </summary>
        public abstract IWindsorContainer ConfigurarWindsor(IWindsorContainer windsorContainer = null);

        /// <summary>
        /// Inicializa  o gerenciador de eventos de cada empresa
        /// </summary> 
        public abstract void InicializarGerenciadorDeEventos();

        /// <summary>
        /// Valida a licença de uso dos componentes
        /// </summary>
        public abstract void ValidarLicencaDeUso();


        public IExecutorServico<T> Servico { get; protected set; }

        /// <summary>
        /// Cria os serviços que serão executados no sistema
        /// </summary>
        public abstract void PopularServicosDasEmpresas();
        /// <summary>
        /// Registers system-wide services with their own intervals.
        /// </summary>
        public abstract void PopularServicosDoSistema();

        public abstract void AdicionarEmpresa(T empresa);
    }
}
