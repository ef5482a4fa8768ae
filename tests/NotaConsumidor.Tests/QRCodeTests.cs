/*
 * Checks the NFC-e QR code URL built by GeradorQRCodeNFCe200 from a minimal note holding only a
 * key, environment, emission type, date and total. Two emission types are tested: normal (1) and
 * offline contingency (9).
 */
using System;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;
using NUnit.Framework;

namespace NotaConsumidor.Tests
{
    public class QRCodeTests
    {
        private const string Chave = "35240312345678000195650010000001231123456781";

        private static TNFev2 Nota(int tpEmis)
        {
            return new TNFev2
            {
                infNFe = new TNFeInfNFev2
                {
                    Chave = Chave,
                    ide = new TNFeInfNFeIdev2 { tpEmis = tpEmis, tpAmb = 2, dhEmi = new DateTime(2024, 3, 5, 14, 30, 0) },
                    total = new TNFeInfNFeTotalv2 { ICMSTot = new TNFeInfNFeTotalICMSTotv2 { vNF = 10.5m } }
                }
            };
        }

        [Test]
        public void EmissaoNormal_UrlComChaveAmbienteIdTokenEHash()
        {
            // The base URL's trailing slash is dropped and "000001" appears as "1" in the URL; the
            // last argument is not part of the expected URL for normal emission.
            var url = new GeradorQRCodeNFCe200().Gerar("http://127.0.0.1:8080/qrcode/", "CSCSECRETO", "000001", Nota(1), "ignorado");

            Assert.AreEqual("http://127.0.0.1:8080/qrcode?p=" + Chave + "|2|2|1|C4AF994E9C4F162EE977D0CE0DF04E50E296BF28", url);
        }

        [Test]
        public void ContingenciaOffline_UrlLevaDiaValorEDigestEmHexadecimal()
        {
            // In contingency the URL also carries the day of dhEmi as "05", the total 10.5m as
            // "10.50" and the last argument in hexadecimal.
            var url = new GeradorQRCodeNFCe200().Gerar("http://127.0.0.1:8080/qrcode", "CSCSECRETO", "1", Nota(9), "R7o5TmvL3o7zJoWzX5V8lD2gS4A=");

            Assert.AreEqual("http://127.0.0.1:8080/qrcode?p=" + Chave + "|2|2|05|10.50|52376c324e766d4b3165396e5662516d48335a30725431795130453d|1|60CB3D62F0116BE7C739B64279681FD8809401B4", url);
        }
    }
}
