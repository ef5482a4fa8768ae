/*
 * Tests the XML signing and serialization helpers against the framework's own XML types. The
 * signing test builds a throwaway RSA certificate with BouncyCastle and packs it as PKCS#12 bytes,
 * so the X509Certificate2 carries its private key. It then signs the infNFe element of a small
 * document with AssinadorXml and checks the result with SignedXml twice: once as signed, and once
 * after changing a value inside the signed element. The serialization test writes a small object
 * through Serializador and reads it back through Deserializador, using the same namespace both
 * ways.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;
using Belririx.Core.Dominio.Servicos.Xml;
using NUnit.Framework;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Belririx.Base.Tests
{
    /// <summary>
    /// The attribute names, together with the namespace passed to the serializer, produce the
    /// "&lt;nota xmlns=...&gt;" prefix that the serialization test asserts.
    /// </summary>
    [XmlRoot("nota")]
    public class NotaTeste
    {
        [XmlElement("numero")] public long Numero { get; set; }
        [XmlElement("emitente")] public string Emitente { get; set; }
    }

    public class XmlTests
    {
        /// <summary>
        /// Default namespace of both test documents; it is passed to the signer with the tag name
        /// infNFe and to both serializer calls.
        /// </summary>
        private const string Ns = "http://www.portalfiscal.inf.br/nfe";

        [Test]
        public void AssinarXml_GeraAssinaturaQueSignedXmlValida()
        {
            var certificado = CriarCertificadoA1();
            // Whitespace is kept as loaded, so the text SignedXml canonicalizes when checking is
            // the same as the text it signed.
            var xml = new XmlDocument { PreserveWhitespace = true };
            xml.LoadXml("<NFe xmlns=\"" + Ns + "\"><infNFe Id=\"NFe35\" versao=\"4.00\"><nNF>10</nNF></infNFe></NFe>");

            new AssinadorXml().AssinarXml(certificado, xml, "infNFe", Ns);

            // The Signature element is looked up in the XML-DSig namespace. The next assertion
            // pins it as a child of NFe, which makes it a sibling of infNFe rather than an element
            // inside it.
            var assinatura = (XmlElement)xml.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            Assert.AreEqual("NFe", assinatura.ParentNode.LocalName);
            var verificador = new SignedXml(xml);
            verificador.LoadXml(assinatura);
            // With true as the second argument, only the signature is verified, not the chain of
            // the self-signed certificate.
            Assert.IsTrue(verificador.CheckSignature(certificado, true));

            // Changing nNF inside the signed element must break the check, showing that the
            // signature covers that element's content.
            xml.GetElementsByTagName("nNF")[0].InnerText = "11";
            var alterado = new SignedXml(xml);
            alterado.LoadXml(assinatura);
            Assert.IsFalse(alterado.CheckSignature(certificado, true));
        }

        /// <summary>Self-signed certificate with its key, loaded from PFX bytes like an A1 certificate.</summary>
        private static X509Certificate2 CriarCertificadoA1()
        {
            var geradorChaves = new RsaKeyPairGenerator();
            // A fresh 2048-bit RSA key pair from a new SecureRandom, so each call makes a
            // different key.
            geradorChaves.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var chaves = geradorChaves.GenerateKeyPair();
            // The same name is used as issuer and subject, and the certificate is signed below
            // with its own private key, so it is self-signed.
            var nome = new X509Name("CN=Teste");
            var gerador = new X509V3CertificateGenerator();
            gerador.SetSerialNumber(BigInteger.One);
            gerador.SetIssuerDN(nome);
            gerador.SetSubjectDN(nome);
            // Validity runs from one day before now to one day after, so the certificate is inside
            // its period while the test runs.
            gerador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gerador.SetNotAfter(DateTime.UtcNow.AddDays(1));
            gerador.SetPublicKey(chaves.Public);
            var certificado = gerador.Generate(new Asn1SignatureFactory("SHA256WITHRSA", chaves.Private));
            // Key and certificate go into a PKCS#12 store under one alias, so loading the saved
            // bytes yields a certificate that holds the private key, as an A1 file does.
            var pkcs12 = new Pkcs12StoreBuilder().Build();
            pkcs12.SetKeyEntry("teste", new AsymmetricKeyEntry(chaves.Private), new[] { new X509CertificateEntry(certificado) });
            // A random one-time password that protects the PFX only between Save and the load
            // below.
            var senha = Guid.NewGuid().ToString("N");
            using (var pfx = new MemoryStream())
            {
                pkcs12.Save(pfx, senha.ToCharArray(), new SecureRandom());
                return new X509Certificate2(pfx.ToArray(), senha, X509KeyStorageFlags.Exportable);
            }
        }

        [Test]
        public void SerializarEDeserializar_PreservaOsDados()
        {
            // The "Ção" in the emitter checks that non-ASCII text survives the round trip.
            var texto = new Serializador().SerializarString(new NotaTeste { Numero = 42, Emitente = "Loja Ção" }, Ns);

            // The output must begin with the utf-8 declaration followed directly by the root
            // element, with no whitespace between them, and the namespace must be the root's
            // default.
            StringAssert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><nota xmlns=\"" + Ns + "\">", texto);
            var lida = new Deserializador().DeserializarString<NotaTeste>(texto, Ns);
            Assert.AreEqual(42, lida.Numero);
            Assert.AreEqual("Loja Ção", lida.Emitente);
        }
    }
}
