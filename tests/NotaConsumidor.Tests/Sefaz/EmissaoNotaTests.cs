/*
 * Checks the outcomes of IEmissorNotaConsumidor.Emitir against the SEFAZ service run by
 * AmbienteSefaz: online authorization, resending a note SEFAZ already holds (duplicity 204),
 * rejection, failure before sending, and contingency with a later resend. Each failure case also
 * checks DeveReutilizarNumeracao, which tells whether the sale's number may be given out again.
 * Tests that change shared state on AmbienteSefaz (the issuer's CNPJ, the certificate, the running
 * service) put it back in finally, because the environment and its container outlive each test.
 */
using NUnit.Framework;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.Tests.Sefaz
{
    /// <summary>
    /// Finalizing a sale's NFC-e through the emission client and its workflows, against the SEFAZ
    /// stand-in.
    /// </summary>
    public class EmissaoNotaTests
    {
        /// <summary>
        /// Resolved anew on each access, so a test that emits twice asks the container twice.
        /// </summary>
        private static IEmissorNotaConsumidor Emissor
        {
            get { return AmbienteSefaz.Container.Resolver<IEmissorNotaConsumidor>(); }
        }

        [Test]
        public void Emitir_Online_AutorizadaComProtocoloENfeProc()
        {
            var resultado = Emissor.Emitir(AmbienteSefaz.NovaVenda());

            Assert.IsTrue(resultado.NotaEmitidaComSucesso, resultado.Motivo);
            Assert.IsFalse(resultado.FoiEmContingencia);
            // The key pattern fixes 65001 after the first twenty digits and a '1' at index 34, the
            // emission-type digit of the 44-digit access key; the contingency test expects '9'
            // there.
            StringAssert.IsMatch("^35[0-9]{18}65001[0-9]{9}1[0-9]{9}$", resultado.DadosNota.Chave);
            StringAssert.IsMatch("^[0-9]{15}$", resultado.DadosNota.ProtocoloAutorizacao);
            Assert.AreEqual("nfeProc", resultado.DadosNota.XmlNota.DocumentElement.LocalName);
            // The returned XML is the nfeProc wrapping the note with status 100, not the bare NFe.
            Assert.AreEqual("100", resultado.DadosNota.XmlNota.GetElementsByTagName("cStat")[0].InnerText);
            StringAssert.StartsWith("http://127.0.0.1:", resultado.DadosNota.UrlConsultaNFCe);
            // IBPT rates of the executor's table: 5.00 of bread (7.85 + 7.00 %) and 12.00 of soda (21.63 + 18.00 %).
            Assert.AreEqual(0.39m + 0.35m + 2.60m + 2.16m, resultado.DadosNota.TotalTributos);
        }

        [Test]
        public void Emitir_NotaJaAutorizadaNaSefaz_Duplicidade204_ConsultaEDevolveAMesmaAutorizacao()
        {
            var venda = AmbienteSefaz.NovaVenda();
            var primeira = Emissor.Emitir(venda);
            // Storing the key makes the second Emitir send the same note again, which SEFAZ
            // answers with duplicity.
            venda.Nota.Chave = primeira.DadosNota.Chave;

            var segunda = Emissor.Emitir(venda);

            // Duplicity of identical content ends in success by consulting SEFAZ, so the same key
            // and protocol come back.
            Assert.IsTrue(segunda.NotaEmitidaComSucesso, segunda.Motivo);
            Assert.AreEqual(primeira.DadosNota.Chave, segunda.DadosNota.Chave);
            Assert.AreEqual(primeira.DadosNota.ProtocoloAutorizacao, segunda.DadosNota.ProtocoloAutorizacao);
        }

        [Test]
        public void Emitir_Duplicidade204ComConteudoDiferente_ErroSemReutilizarANumeracao()
        {
            var venda = AmbienteSefaz.NovaVenda();
            venda.Nota.Chave = Emissor.Emitir(venda).DadosNota.Chave;
            // Changing the quantity after authorization makes the resent note differ from the one
            // SEFAZ holds under that key.
            venda.Itens[0].Quantidade = 3;

            var resultado = Emissor.Emitir(venda);

            Assert.IsFalse(resultado.NotaEmitidaComSucesso);
            // The number is already taken at SEFAZ, so it must not be handed to another sale.
            Assert.IsFalse(resultado.DeveReutilizarNumeracao);
            StringAssert.Contains("já foi utilizada em outra NFC-e", resultado.Motivo);
        }

        [Test]
        public void Emitir_RejeitadaPelaSefaz_LiberaANumeracao()
        {
            // With this issuer CNPJ SEFAZ rejects the note with 502; nothing was authorized, so
            // the number is freed, and finally restores CnpjValido.
            AmbienteSefaz.Emissor.CNPJ = 11222333000100;
            try
            {
                var resultado = Emissor.Emitir(AmbienteSefaz.NovaVenda());

                Assert.IsFalse(resultado.NotaEmitidaComSucesso);
                Assert.IsTrue(resultado.DeveReutilizarNumeracao);
                StringAssert.StartsWith("Código SEFAZ: 502.", resultado.Motivo);
            }
            finally
            {
                AmbienteSefaz.Emissor.CNPJ = AmbienteSefaz.CnpjValido;
            }
        }

        [Test]
        public void Emitir_SemCertificado_ErroAntesDoEnvioLiberaANumeracao()
        {
            var certificado = AmbienteSefaz.Certificados.Certificado;
            // Without a certificate the batch XML cannot be built, so the call fails before
            // anything is sent and the number is freed.
            AmbienteSefaz.Certificados.Certificado = null;
            try
            {
                var resultado = Emissor.Emitir(AmbienteSefaz.NovaVenda());

                Assert.IsFalse(resultado.NotaEmitidaComSucesso);
                Assert.IsTrue(resultado.DeveReutilizarNumeracao);
                Assert.AreEqual("Erro na geração do xml de lote", resultado.Motivo);
            }
            finally
            {
                AmbienteSefaz.Certificados.Certificado = certificado;
            }
        }

        /// <summary>
        /// SEFAZ down: the online attempt fails before sending and frees the number; the sale is issued
        /// offline (tpEmis 9) and, once SEFAZ is back, resent under the same key.
        /// </summary>
        [Test]
        public void Emitir_SefazInalcancavel_ContingenciaOfflineEReenvioComAMesmaChave()
        {
            var venda = AmbienteSefaz.NovaVenda();
            IResultadoEmissaoNota online, offline;
            AmbienteSefaz.PararSefaz();
            try
            {
                // The first call tries online and fails; only after EmissaoEmContingencia is set
                // does the second call issue the note offline.
                online = Emissor.Emitir(venda);
                venda.EmissaoEmContingencia = true;
                offline = Emissor.Emitir(venda);
            }
            finally
            {
                AmbienteSefaz.IniciarSefaz();
            }
            // The resend works from the sale, so it needs the contingency key stored on it; the
            // assertions check that the key does not change.
            venda.Nota.Chave = offline.DadosNota.Chave;

            var reenvio = Emissor.ReenviarNotaEmitidaEmContingencia(venda);

            Assert.IsFalse(online.NotaEmitidaComSucesso);
            Assert.IsTrue(online.DeveReutilizarNumeracao);
            Assert.IsTrue(offline.NotaEmitidaComSucesso, offline.Motivo);
            Assert.IsTrue(offline.FoiEmContingencia);
            // Index 34 is the emission-type digit, which the online test expects to be '1'.
            Assert.AreEqual('9', offline.DadosNota.Chave[34]);
            Assert.IsTrue(reenvio.Sucesso, reenvio.Motivo);
            Assert.AreEqual(offline.DadosNota.Chave, reenvio.DadosNota.Chave);
            StringAssert.IsMatch("^[0-9]{15}$", reenvio.DadosNota.ProtocoloAutorizacao);
        }
    }
}
