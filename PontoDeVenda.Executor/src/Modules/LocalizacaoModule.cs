/*
 * Serves location lookups under "localizacao": municipalities filtered by a request model, and the
 * full country list. Both routes pass habilitarSeguranca false and return whatever
 * ServicoLocalizacao yields, wrapped as a success.
 */
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Models.Localizacao;
using PontoDeVenda.Executor.Servicos.Localizacao;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class LocalizacaoModule : VarejoBaseModule
    {
        public LocalizacaoModule(ServicoLocalizacao servicoLocalizacao)
            : base("localizacao")
        {
            Get["municipios", Transacao.Padrao, typeof(BuscarMunicipiosRequestModel), habilitarSeguranca: false] = _ =>
            {
                // Unlike routes that read the bound model from the handler parameter, this one
                // binds and validates through Nancy's BindAndValidate extension.
                var requestModel = this.BindAndValidate<BuscarMunicipiosRequestModel>();
                var responseModel = servicoLocalizacao.BuscarMunicipios(requestModel);
                return ResultadoOperacao.ComSucesso(responseModel);
            };

            Get["paises", habilitarSeguranca: false] = _ =>
            {
                var responseModel = servicoLocalizacao.BuscarPaises();
                return ResultadoOperacao.ComSucesso(responseModel);
            };
        }
    }
}
