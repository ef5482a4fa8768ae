/*
 * Obsolete contract whose string-returning SerializarXml overloads have the same parameters as
 * ISerializador.SerializarString.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    [Obsolete("Utilizar ISerilizador")]
    public interface ISerializar
    {
        string SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);
        string SerializarXml<T>(T objectSerializer, string ns);
    }
}
