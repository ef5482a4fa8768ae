/*
 * Declares the XML services used across the program: signing a document with a certificate,
 * turning objects into XML text and back from a string, a path, a document or one tagged element,
 * swapping a tag with a certificate, and packing and unpacking content as bytes. Every signing
 * overload returns an XmlDocument, and each Compactar method has a Descompactar counterpart that
 * takes the bytes it produces.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface IGerenciadorXml
    {
        XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string nivelAssinatura, string nameSpace);
        XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string nameSpace);
        /// <summary>
        /// A call with exactly five arguments binds to the overload above, since C# prefers the
        /// candidate that needs no default argument. This one is reached only by passing
        /// useDsigExcC14.
        /// </summary>
        XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri, string nivelAssinatura, string nameSpace, bool useDsigExcC14 = false);
        T DeserializarString<T>(string conteudoXml, string nameSpace = null);
        T DeserializarXml<T>(string caminhoXml, string nameSpace = null);
        T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null);
        /// <summary>
        /// Reads a single element, chosen by its tag, out of a larger document. The class
        /// constraint lets callers test the result against null.
        /// </summary>
        T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null) where T : class;
        object DeserializarXml(Type type, XmlDocument xmlDocument, string nameSpace = null);
        T ExtrairObjetoDoXml<T>(XmlDocument xml) where T : class;
        string SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace);
        string SerializarXml<T>(T objectSerializer, string ns);
        XmlDocument TrocarTag(XmlDocument xml, string tag, X509Certificate2 certificado);
        byte[] Compactar(string conteudo);
        byte[] CompactarXml(string caminhoXml);
        byte[] CompactarXml(XmlDocument documentoXml);
        byte[] CompactarArquivo(byte[] conteudo);
        string Descompactar(byte[] dados);
        XmlDocument DescompactarXml(string caminhoArquivoCompactado);
        XmlDocument DescompactarXml(byte[] dados);
        byte[] DescompactarArquivo(byte[] dados);
    }
}
