/*
 * Facade that puts XML signing, deserialization, serialization, tag replacement and GZip
 * compression behind IGerenciadorXml. Every method forwards its arguments unchanged to one of five
 * injected collaborators and returns that result, so behaviour and exceptions come entirely from
 * them. No state is kept beyond those references.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public class GerenciadorXml : IGerenciadorXml
    {
        private readonly IAssinadorXml assinador;
        private readonly IDeserializador deserializador;
        private readonly ISerializar serializar;
        private readonly ITrocadorTagXml trocadorTagXml;
        private readonly ICompactadorDescompactador compactadorDescompactadorXml;

        /// <summary>
        /// Dependencies are stored without null checks, so a missing one shows up as a
        /// NullReferenceException only when a method that uses it is called.
        /// </summary>
        public GerenciadorXml(IAssinadorXml assinador, IDeserializador deserializador, ISerializar serializar, ITrocadorTagXml trocadorTagXml, ICompactadorDescompactador compactadorDescompactadorXml)
        {
            this.assinador = assinador;
            this.deserializador = deserializador;
            this.serializar = serializar;
            this.trocadorTagXml = trocadorTagXml;
            this.compactadorDescompactadorXml = compactadorDescompactadorXml;
        }

        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string nivelAssinatura,
            string nameSpace)
        {
            // The four-argument form forwards to the collaborator's own four-argument overload,
            // with no reference URI.
            return assinador.AssinarXml(certificate, xmlDoc, nivelAssinatura, nameSpace);
        }

        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri,
            string nivelAssinatura, string nameSpace)
        {
            // Pins useDsigExcC14 to false. A call with five arguments binds here rather than to
            // the next overload, because C# prefers the candidate that needs no default argument
            // filled in.
            return assinador.AssinarXml(certificate, xmlDoc, referenceUri, nivelAssinatura, nameSpace, false);
        }

        public XmlDocument AssinarXml(X509Certificate2 certificate, XmlDocument xmlDoc, string referenceUri,
            string nivelAssinatura, string nameSpace, bool useDsigExcC14 = false)
        {
            // Only a call that passes all six arguments reaches this overload, and the flag is
            // forwarded as given.
            return assinador.AssinarXml(certificate, xmlDoc, referenceUri, nivelAssinatura, nameSpace, useDsigExcC14);
        }

        public T DeserializarString<T>(string conteudoXml, string nameSpace = null)
        {
            return deserializador.DeserializarString<T>(conteudoXml, nameSpace);
        }

        public T DeserializarXml<T>(string caminhoXml, string nameSpace = null)
        {
            return deserializador.DeserializarXml<T>(caminhoXml, nameSpace);
        }

        public T DeserializarXml<T>(XmlDocument xmlDocument, string nameSpace = null)
        {
            return deserializador.DeserializarXml<T>(xmlDocument, nameSpace);
        }

        public T DeserializarElemento<T>(XmlDocument xmlDocument, string tag, string nameSpace = null) where T : class
        {
            return deserializador.DeserializarElemento<T>(xmlDocument, tag, nameSpace);
        }

        public object DeserializarXml(Type type, XmlDocument xmlDocument, string nameSpace = null)
        {
            return deserializador.DeserializarXml(type, xmlDocument, nameSpace);
        }

        public T ExtrairObjetoDoXml<T>(XmlDocument xml) where T : class
        {
            return deserializador.ExtrairObjetoDoXml<T>(xml);
        }

        public string SerializarXml<T>(T objectSerializer, string ns, XmlSerializerNamespaces serializerNameSpace)
        {
            return serializar.SerializarXml(objectSerializer, ns, serializerNameSpace);
        }

        public string SerializarXml<T>(T objectSerializer, string ns)
        {
            return serializar.SerializarXml(objectSerializer, ns);
        }

        public XmlDocument TrocarTag(XmlDocument xml, string tag, X509Certificate2 certificado)
        {
            return trocadorTagXml.TrocarTag(xml, tag, certificado);
        }

        public byte[] Compactar(string conteudo)
        {
            // All compression members delegate to compactadorDescompactadorXml, so an override of
            // its virtual methods changes what callers get here.
            return compactadorDescompactadorXml.Compactar(conteudo);
        }

        public byte[] CompactarXml(string caminhoXml)
        {
            return compactadorDescompactadorXml.CompactarXml(caminhoXml);
        }

        public byte[] CompactarXml(XmlDocument documentoXml)
        {
            return compactadorDescompactadorXml.CompactarXml(documentoXml);
        }

        public byte[] CompactarArquivo(byte[] conteudo)
        {
            return compactadorDescompactadorXml.CompactarArquivo(conteudo);
        }

        public string Descompactar(byte[] dados)
        {
            return compactadorDescompactadorXml.Descompactar(dados);
        }

        public XmlDocument DescompactarXml(string caminhoArquivoCompactado)
        {
            return compactadorDescompactadorXml.DescompactarXml(caminhoArquivoCompactado);
        }

        public XmlDocument DescompactarXml(byte[] dados)
        {
            return compactadorDescompactadorXml.DescompactarXml(dados);
        }

        public byte[] DescompactarArquivo(byte[] dados)
        {
            return compactadorDescompactadorXml.DescompactarArquivo(dados);
        }
    }
}
