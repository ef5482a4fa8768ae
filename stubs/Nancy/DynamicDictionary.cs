// Stand-in for Nancy 1.x (package not served): DynamicDictionary and DynamicDictionaryValue, the dynamic bags that
// hold route captures, query and form fields. Keys are case-insensitive (".model" set and ".Model" read are one
// entry); a missing key reads as a value with Value == null; values convert on cast ((long)p.id, (T)p.Model).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;

namespace Nancy
{
    public class DynamicDictionary : DynamicObject
    {
        private readonly Dictionary<string, object> valores = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public dynamic this[string name]
        {
            get
            {
                object valor;
                valores.TryGetValue(name, out valor);
                return valor as DynamicDictionaryValue ?? new DynamicDictionaryValue(valor);
            }
            set { valores[name] = value is DynamicDictionaryValue ? ((DynamicDictionaryValue)value).Value : value; }
        }

        public IEnumerable<string> Keys => valores.Keys;

        public bool ContainsKey(string name) => valores.ContainsKey(name);

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames() => valores.Keys;
    }

    /// <summary>
    /// Nancy 1.x declares implicit conversions on this class to int, bool, string, decimal and
    /// other types, and gives 0 for a missing value; this stub keeps only the conversion to long,
    /// and it throws when Value is null. Other types convert here only through a dynamic cast
    /// (TryConvert).
    /// </summary>
    public class DynamicDictionaryValue : DynamicObject
    {
        public DynamicDictionaryValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public bool HasValue => Value != null;

        /// <summary>As Nancy 1.x: a route or query value passed where a long is expected (e.g. a method argument).</summary>
        public static implicit operator long(DynamicDictionaryValue valor) => (long)Conversor.Converter(valor.Value, typeof(long));

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            if (Value == null)
            {
                result = null;
                return !binder.Type.IsValueType || Nullable.GetUnderlyingType(binder.Type) != null;
            }
            result = Conversor.Converter(Value, binder.Type);
            return true;
        }

        public override string ToString() => Value == null ? null : Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    /// <summary>Turns request text (route, query, form) into the type a cast or a model property asks for.</summary>
    internal static class Conversor
    {
        private static readonly CultureInfo PtBr = CultureInfo.GetCultureInfo("pt-BR");

        public static object Converter(object valor, Type destino)
        {
            var tipo = Nullable.GetUnderlyingType(destino) ?? destino;
            if (valor == null || tipo.IsInstanceOfType(valor))
                return valor;

            var texto = valor as string;
            if (texto != null)
            {
                if (tipo == typeof(string)) return texto;
                if (texto.Trim().Length == 0) return tipo.IsValueType && tipo == destino ? Activator.CreateInstance(tipo) : null;
                if (tipo.IsEnum) return Enum.Parse(tipo, texto, true);
                if (tipo.IsArray)
                {
                    // As Nancy 1.x: "1,2" (a repeated key arrives joined so) gives one element per part.
                    var partes = texto.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var vetor = Array.CreateInstance(tipo.GetElementType(), partes.Length);
                    for (var i = 0; i < partes.Length; i++)
                        vetor.SetValue(Converter(partes[i].Trim(), tipo.GetElementType()), i);
                    return vetor;
                }
                if (tipo == typeof(bool)) return texto.Equals("on", StringComparison.OrdinalIgnoreCase) || bool.Parse(texto);
                if (tipo == typeof(decimal) || tipo == typeof(double) || tipo == typeof(float))
                {
                    decimal numero;
                    if (!decimal.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out numero))
                        numero = decimal.Parse(texto, NumberStyles.Float, PtBr);
                    return Convert.ChangeType(numero, tipo, CultureInfo.InvariantCulture);
                }
                if (tipo == typeof(DateTime))
                {
                    DateTime data;
                    return DateTime.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None, out data) ? data : DateTime.Parse(texto, PtBr);
                }
                if (typeof(IConvertible).IsAssignableFrom(tipo))
                    return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
                return TypeDescriptor.GetConverter(tipo).ConvertFromInvariantString(texto);
            }

            if (tipo.IsEnum) return Enum.ToObject(tipo, valor);
            if (valor is IConvertible && typeof(IConvertible).IsAssignableFrom(tipo))
                return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(tipo).ConvertFrom(null, CultureInfo.InvariantCulture, valor);
        }
    }
}
