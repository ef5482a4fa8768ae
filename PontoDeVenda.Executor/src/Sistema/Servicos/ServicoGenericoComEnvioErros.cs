/*
 * Base for background jobs: Executar runs the subclass's ExecutarServico and catches every
 * exception, so a failing job never throws back to its caller. A caught error is first reported
 * through RaygunVarejo, then logged with the concrete type's name. Subclasses can call EnviarErro
 * themselves to report errors they catch per item.
 */
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using log4net;
using PontoDeVenda.Executor.Raygun;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public abstract class ServicoGenericoComEnvioErros : IServicoGenerico
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string ErroNaExecucaoDoServico = "ErroNaExecucaoDoServico";

        protected abstract void ExecutarServico();       

        public void Executar()
        {
            try
            {
                this.ExecutarServico();
            }
            catch (Exception ex)
            {
                this.EnviarErro(ex);
                logger.Error(string.Format("Ocorreu um erro ao executar o serviço {0}", this.GetType().Name), ex);
            }
        }

        protected void EnviarErro(Exception excecao)
        {
            // The exception message is sent under the ErroNaExecucaoDoServico key, and the whole
            // exception is tagged "Servico".
            var dictionary = new Dictionary<object, object>()
            {
                { ErroNaExecucaoDoServico, excecao.Message}
            };

            RaygunVarejo.Enviar(excecao, dictionary, "Servico");
        }

    }
}
