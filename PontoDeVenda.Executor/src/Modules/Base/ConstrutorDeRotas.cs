/*
 * Wraps a Nancy route builder so that each registered handler runs through a fixed pipeline:
 * optional model binding and validation, then optional serialization behind a shared lock, then
 * optional execution inside a unit-of-work transaction. The indexer setter stores one closure per
 * route, and on every request that closure validates first. The handler runs only when the bound
 * model is valid, and it receives that model in parameters.model.
 */
using Belririx.Repositorios;
using CommonServiceLocator;
using Nancy;
using Nancy.ModelBinding;
using System;
using Varejo.Nancy.Extensoes;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules.Base
{

    public class ConstrutorDeRotas
    {
        private readonly NancyModule modulo;
        private readonly NancyModule.RouteBuilder routeBuilder;

        public ConstrutorDeRotas(NancyModule modulo, NancyModule.RouteBuilder routeBuilder)
        {
            this.modulo = modulo;
            this.routeBuilder = routeBuilder;
        }



        /// <summary>
        /// Static, so routes from every instance that set bloquearAteRetorno share one lock and run
        /// one at a time.
        /// </summary>
        private static readonly object TravaRequisicao = new object();
        /// <summary>
        /// Setting this indexer registers the route. validando selects the model type to bind,
        /// transacao selects whether a transaction is used, and bloquearAteRetorno selects whether
        /// the lock is taken.
        /// </summary>
        public Func<dynamic, dynamic> this[string rota, Transacao transacao, Type validando = null, bool bloquearAteRetorno = false]
        {
            set
            {
                routeBuilder[rota] = (parameters) =>
                {
                    Func<object> executar = () => Executar(transacao, bloquearAteRetorno, parameters, value);
                    // Composes the pipeline: validation wraps execution, so locking and the
                    // transaction only begin after the model is valid.
                    Func<object> lockTimeout = () => ValidarModel(validando, parameters, executar);

                    return lockTimeout();
                };
            }
        }

        private object ValidarModel(Type tipoModel, dynamic parametros, Func<object> proximaFuncao)
        {
            if (tipoModel == null)
            {
                return proximaFuncao();
            }
            else
            {
                Type currentType = modulo.GetType();
                // BindAndValidate is found by reflection, using the module's runtime type as the
                // parameter type, and is then closed over tipoModel, because the model type is
                // only known at runtime.
                var reflectBind = typeof(ModuleExtensions).GetMethod("BindAndValidate", new Type[] { currentType });
                var genericBind = reflectBind.MakeGenericMethod(tipoModel);

                var model = genericBind.Invoke(null, new[] { modulo });

                // When validation fails, the handler never runs and the validation errors come
                // back as a failed result.
                if (!modulo.ModelValidationResult.IsValid)
                    return ResultadoOperacao.ComFalha(modulo.ArrayDeErrosDeValidacao());

                parametros.model = Convert.ChangeType(model, tipoModel);

                return proximaFuncao();
            }
        }

        private object Executar(Transacao transacao, bool bloquearAteRetorno, dynamic parametros, Func<object, object> funcao)
        {

            if (bloquearAteRetorno)
                lock (TravaRequisicao)
                {

                    return ExecutarRota(transacao, parametros, funcao);
                }
            else
                return ExecutarRota(transacao, parametros, funcao);

        }

        private object ExecutarRota(Transacao transacao, dynamic parametros, Func<object, object> funcao)
        {

            if (transacao == Transacao.Sim)
                return ExecutarEmTransacao(() => funcao(parametros));

            return funcao(parametros);
        }

        /// <summary>
        /// Each call gets a fresh unit of work from the service locator and disposes it once the
        /// action finishes, returning the action's result.
        /// </summary>
        private object ExecutarEmTransacao<T>(Func<T> action)
        {
            var unidadeTrabalho = ServiceLocator.Current.GetInstance<IUnitOfWorkFactory>();
            using (var iuow = unidadeTrabalho.Criar())
            {
                return iuow.ExecutarEmTransacao(action);
            }
        }

    }


}
