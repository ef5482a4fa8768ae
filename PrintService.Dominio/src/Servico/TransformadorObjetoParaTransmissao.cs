/*
 * Converts objects to and from text for transmission. BinaryFormatter serializes the object, the
 * injected ICompactadorDescompactador compresses the bytes, and the result is Base64 encoded.
 * Reading undoes those steps in reverse. While reading, every type named in the stream goes
 * through BinderTiposPermitidos, which throws for any type outside its list. A new payload type
 * must therefore match that list to be received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Belririx.Core.Dominio.Servicos.Xml;
using PrintService.Dominio.Interfaces;

namespace PrintService.Dominio.Servico
{
    /// <summary>
    /// Serializa, compacta e codifica em Base64 os objetos que são transmitidos, e faz o caminho inverso na recepção.
    /// </summary>
    public class TransformadorObjetoParaTransmissao : ITransformadorObjetoParaTransmissao
    {
        private readonly BinaryFormatter formatador;
        private readonly ICompactadorDescompactador compactadorDescompactador;

        public TransformadorObjetoParaTransmissao(ICompactadorDescompactador compactadorDescompactador)
        {
            formatador = new BinaryFormatter();
            // One formatter and its binder are shared by both directions and by every call on this
            // instance.
            formatador.Binder = new BinderTiposPermitidos();
            this.compactadorDescompactador = compactadorDescompactador;
        }

        /// <summary>
        /// Transforma o objeto em um conteúdo texto pronto para transmissão.
        /// </summary>
        public virtual string TransformarParaConteudoAhTransmitir<T>(T objetoImpressao)
        {
            using (var memoria = new MemoryStream())
            {
                formatador.Serialize(memoria, objetoImpressao);
                // The order is serialize, compress, then Base64.
                // TransformarAhPartirDoConteudoTransmitido undoes these in reverse.
                return Convert.ToBase64String(compactadorDescompactador.CompactarArquivo(memoria.ToArray()));
            }
        }

        /// <summary>
        /// Reconstrói o objeto a partir do conteúdo transmitido.
        /// </summary>
        public virtual T TransformarAhPartirDoConteudoTransmitido<T>(string conteudoTransmitido)
        {
            // Text that is not valid Base64 throws FormatException before any decompression
            // happens.
            var conteudoCompactado = Convert.FromBase64String(conteudoTransmitido);
            using (var memoria = new MemoryStream(compactadorDescompactador.DescompactarArquivo(conteudoCompactado)))
            {
                // The cast throws InvalidCastException when the stream holds a type other than T.
                return (T) formatador.Deserialize(memoria);
            }
        }

        private sealed class BinderTiposPermitidos : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing true makes Type.GetType throw when the type cannot be loaded, instead of
                // returning null.
                var tipo = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
                // Arrays are judged by their element type, so string[] is accepted in the same way
                // as string.
                var tipoBase = tipo.IsArray ? tipo.GetElementType() : tipo;
                var nomeAssembly = tipoBase.Assembly.GetName().Name;
                // Accepted types are those from this assembly, Belririx.Core and System.Drawing;
                // primitives and enums; string, decimal, DateTime, Guid and TimeSpan; anything in
                // the System.Collections.Generic namespace; and two-item Tuple and Nullable. For
                // example, List<string> passes by its namespace, while a type from another
                // assembly is refused.
                if (tipoBase.Assembly == typeof(BinderTiposPermitidos).Assembly
                    || nomeAssembly == "Belririx.Core"
                    || nomeAssembly == "System.Drawing"
                    || tipoBase.IsPrimitive
                    || tipoBase.IsEnum
                    || tipoBase == typeof(string)
                    || tipoBase == typeof(decimal)
                    || tipoBase == typeof(DateTime)
                    || tipoBase == typeof(Guid)
                    || tipoBase == typeof(TimeSpan)
                    || tipoBase.Namespace == typeof(List<>).Namespace
                    || (tipoBase.IsGenericType && tipoBase.GetGenericTypeDefinition() == typeof(Tuple<,>))
                    || (tipoBase.IsGenericType && tipoBase.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    return tipo;
                }
                throw new SerializationException(string.Format("Tipo não permitido na transmissão: {0}", typeName));
            }
        }
    }
}
