/*
 * Adds two private helpers to the configuration module: validating any model with the validator
 * found for its runtime type, and spotting printer brand/model values left unset.
 */
using Nancy;
using Nancy.Validation;
using NHibernate.Linq;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Executor.Modules.Base;

namespace PontoDeVenda.Executor.Modules
{
    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        private ModelValidationResult ValidarModel(object modelValidar)
        {
            // The lookup uses the runtime type rather than object, so each concrete model gets its
            // own registered validator.
            var validador = ValidatorLocator.GetValidatorForType(modelValidar.GetType());
            return validador.Validate(modelValidar, null);
        }

        private bool EhOutrosOuNaoInformado(int valor)
            => valor == (int)ImpressoraMarcaModelo.Outros ||
                valor == (int)ImpressoraMarcaModelo.NaoDefinido;
    }
}
