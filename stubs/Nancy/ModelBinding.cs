// Stand-in for Nancy 1.x (package not served): Nancy.ModelBinding - Bind<T> and BindAndValidate<T> on a module.
// A JSON body (Content-Type containing "json") is read first; properties it leaves out are filled, case-insensitively,
// from the route captures, then the form, then the query string.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nancy.ModelBinding
{
    public static class ModuleExtensions
    {
        public static TModel Bind<TModel>(this INancyModule module)
        {
            return (TModel)Vincular(module.Context, typeof(TModel));
        }

        /// <summary>Binds, then validates and puts the result in module.ModelValidationResult.</summary>
        public static TModel BindAndValidate<TModel>(this INancyModule module)
        {
            var modelo = module.Bind<TModel>();
            module.ModelValidationResult = module.ValidatorLocator.GetValidatorForType(typeof(TModel)).Validate(modelo, module.Context);
            return modelo;
        }

        private static object Vincular(NancyContext contexto, Type tipo)
        {
            var request = contexto.Request;
            object modelo = null;
            JObject json = null;

            var contentType = request.Headers["Content-Type"].FirstOrDefault() ?? "";
            if (contentType.IndexOf("json", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                request.Body.Position = 0;
                var texto = new StreamReader(request.Body, Encoding.UTF8).ReadToEnd();
                if (texto.Trim().Length > 0)
                {
                    var token = JToken.Parse(texto);
                    json = token as JObject;
                    modelo = token.ToObject(tipo, JsonSerializer.CreateDefault());
                }
            }
            if (modelo == null)
                modelo = Activator.CreateInstance(tipo);

            foreach (var propriedade in tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!propriedade.CanWrite || propriedade.GetIndexParameters().Length > 0)
                    continue;
                if (json != null && json.Properties().Any(p => p.Name.Equals(propriedade.Name, StringComparison.OrdinalIgnoreCase)))
                    continue;

                var valor = Valor(contexto.Parametros, propriedade.Name) ?? Valor(request.FormDicionario, propriedade.Name) ?? Valor(request.QueryDicionario, propriedade.Name);
                if (valor == null)
                    continue;
                // Blank text leaves a non-nullable value type as it is.
                if (valor is string && ((string)valor).Trim().Length == 0 && propriedade.PropertyType.IsValueType && Nullable.GetUnderlyingType(propriedade.PropertyType) == null)
                    continue;
                propriedade.SetValue(modelo, Conversor.Converter(valor, propriedade.PropertyType));
            }
            return modelo;
        }

        private static object Valor(DynamicDictionary origem, string nome) =>
            origem != null && origem.ContainsKey(nome) ? ((DynamicDictionaryValue)origem[nome]).Value : null;
    }
}
