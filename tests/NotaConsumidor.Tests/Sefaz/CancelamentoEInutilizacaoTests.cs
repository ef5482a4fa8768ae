/*
 * Exercises what happens to an NFC-e after authorization, or in its place: consulting it,
 * cancelling it, handling a number that was never used, and voiding a range. Each path goes
 * through a client resolved from AmbienteSefaz's shared container, which talks to the SEFAZ
 * service the environment runs. VendaAutorizada is the common start for consultation and
 * cancellation: it emits a new sale and stores the returned key on the sale, and Cancelamento
 * turns that authorization into cancellation data. The nested data classes are plain property bags
 * for the clients' interfaces. The unreachable-SEFAZ test stops the service and restarts it in
 * finally, so the tests after it find it running.
 */
using System;
using NUnit.Framework;
using PontoDeVenda.Dominio.Cancelamentos;
using PontoDeVenda.Dominio.ConsultaNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Inutilizacoes;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Ambiente;

namespace NotaConsumidor.Tests.Sefaz
{
    /// <summary>
    /// Consultation, cancellation (WorkflowCancelamentoDeNota), unused numbers
    /// (WorkflowDeNotaNaoUtilizada) and range voiding, through the clients the program resolves.
    /// </summary>
    public class CancelamentoEInutilizacaoTests
    {
        /// <summary>
        /// Resolves from the shared container at each call, so every test gets whatever the
        /// container hands out for T, not an instance kept by this class.
        /// </summary>
        private static T Resolver<T>() where T : class
        {
            return AmbienteSefaz.Container.Resolver<T>();
        }

        private static Venda VendaAutorizada(out IResultadoEmissaoNota resultado)
        {
            var venda = AmbienteSefaz.NovaVenda();
            resultado = Resolver<IEmissorNotaConsumidor>().Emitir(venda);
            // Failing here stops the calling test with the emission's own motive, so later
            // assertions never run on a sale that was not authorized.
            Assert.IsTrue(resultado.NotaEmitidaComSucesso, resultado.Motivo);
            // Copies the authorized key onto the sale, since the consultation test expects the
            // answer's key to equal venda.Nota.Chave.
            venda.Nota.Chave = resultado.DadosNota.Chave;
            return venda;
        }

        /// <summary>
        /// Builds cancellation data that points at the authorization by its protocol and key;
        /// dataHora is a parameter so that one test can place the request two days after the note.
        /// </summary>
        private static DadosCancelamentoTeste Cancelamento(IResultadoEmissaoNota autorizacao, DateTime dataHora)
        {
            return new DadosCancelamentoTeste
            {
                DataHora = dataHora,
                Motivo = "Venda cancelada a pedido do cliente",
                ProtocoloNotaAutorizada = autorizacao.DadosNota.ProtocoloAutorizacao,
                ChaveNotaAutorizada = autorizacao.DadosNota.Chave,
                AmbienteEmissao = AmbienteEmissao.Homologacao
            };
        }

#pragma warning disable 618
        /// <summary>
        /// Both the key and the protocol are checked against the emission, so a consultation that
        /// found some other note fails here.
        /// </summary>
        [Test]
        public void Consultar_VendaAutorizada_DevolveOProtocoloDaChaveArmazenada()
        {
            IResultadoEmissaoNota autorizacao;
            var venda = VendaAutorizada(out autorizacao);

            var resultado = Resolver<IConsultaNotaAutorizadaSefaz>().Consultar(venda);

            Assert.AreEqual(venda.Nota.Chave, resultado.Chave);
            Assert.AreEqual(autorizacao.DadosNota.ProtocoloAutorizacao, resultado.Protocolo);
            Assert.AreEqual("protNFe", resultado.Xml.DocumentElement.LocalName);
        }
#pragma warning restore 618

        [Test]
        public void Cancelar_NotaAutorizada_Evento135_ESegundoPedido573ConsultaODaSefaz()
        {
            IResultadoEmissaoNota autorizacao;
            VendaAutorizada(out autorizacao);
            var cliente = Resolver<IClienteCancelamentoSefaz>();

            // Both requests carry the same key and protocol; only the moment taken from
            // DateTime.Now differs.
            var primeiro = cliente.SolicitarCancelamento(Cancelamento(autorizacao, DateTime.Now));
            var segundo = cliente.SolicitarCancelamento(Cancelamento(autorizacao, DateTime.Now));

            Assert.IsTrue(primeiro.Sucesso, primeiro.Motivo);
            StringAssert.StartsWith("Código SEFAZ: 135.", primeiro.Motivo);
            Assert.AreEqual("procEventoNFe", primeiro.Xml.DocumentElement.LocalName);
            // The test name ties the second answer to a 573; what is checked is that it still
            // counts as success and carries the first event's nProt, so the repeated request hands
            // back the event already registered.
            Assert.IsTrue(segundo.Sucesso, segundo.Motivo);
            Assert.AreEqual(primeiro.Xml.GetElementsByTagName("nProt")[0].InnerText, segundo.Xml.GetElementsByTagName("nProt")[0].InnerText);
        }

        [Test]
        public void Cancelar_ForaDoPrazo_Rejeitado501SemNovaTentativa()
        {
            IResultadoEmissaoNota autorizacao;
            VendaAutorizada(out autorizacao);

            // Two days after the emission the request falls outside the deadline; SEFAZ answers
            // 501, and the result tells the caller not to ask again.
            var resultado = Resolver<IClienteCancelamentoSefaz>().SolicitarCancelamento(Cancelamento(autorizacao, DateTime.Now.AddDays(2)));

            Assert.IsFalse(resultado.Sucesso);
            Assert.IsFalse(resultado.PodeSolicitarCancelamentoNovamente);
            StringAssert.StartsWith("Código SEFAZ: 501.", resultado.Motivo);
        }

        /// <summary>
        /// A number SEFAZ never saw: the consultation finds nothing (217) and the number is voided
        /// (102); voiding it again is rejected (563) and not retried.
        /// </summary>
        [Test]
        public void NaoUtilizada_NotaNaoAutorizada_Inutiliza102_ESegundoPedido563()
        {
            var venda = AmbienteSefaz.NovaVenda();
            // The same data goes to both calls; Chave stays null and EmContingencia false, so only
            // date, series, number and motive identify the note.
            var dados = new DadosNotaNaoUtilizadaTeste
            {
                AmbienteEmissao = AmbienteEmissao.Homologacao,
                DataHoraEmissao = venda.Nota.DataHoraEmissao.Value,
                Serie = venda.Nota.Serie.Value,
                Numero = venda.Nota.Numero.Value,
                Motivo = "A venda não foi concluída"
            };
            var cliente = Resolver<IClienteNotaNaoUtilizada>();

            var primeiro = cliente.CancelarOuInutilizar(dados);
            var segundo = cliente.CancelarOuInutilizar(dados);

            Assert.IsTrue(primeiro.FoiSolicitadaInutilizacao, primeiro.Motivo);
            Assert.IsTrue(primeiro.DadosInutilizacao.Sucesso);
            // The voiding protocol must have exactly fifteen digits.
            StringAssert.IsMatch("^[0-9]{15}$", primeiro.DadosInutilizacao.Protocolo);
            Assert.AreEqual("procInutNFe", primeiro.DadosInutilizacao.Xml.DocumentElement.LocalName);
            // DeveReenviar false separates this definitive rejection from the unreachable case
            // below, where the same call asks for a resend.
            Assert.IsFalse(segundo.FoiSolicitadaInutilizacao);
            Assert.IsFalse(segundo.DeveReenviar);
            StringAssert.StartsWith("Código SEFAZ: 563.", segundo.Motivo);
        }

        [Test]
        public void NaoUtilizada_SefazInalcancavel_ErroParaReenviar()
        {
            var venda = AmbienteSefaz.NovaVenda();
            IResultadoNotaNaoUtilizada resultado;
            // The service is stopped before the call and restarted in finally, so SEFAZ is up for
            // the tests that follow even when the call throws.
            AmbienteSefaz.PararSefaz();
            try
            {
                resultado = Resolver<IClienteNotaNaoUtilizada>().CancelarOuInutilizar(new DadosNotaNaoUtilizadaTeste
                {
                    AmbienteEmissao = AmbienteEmissao.Homologacao,
                    DataHoraEmissao = venda.Nota.DataHoraEmissao.Value,
                    Serie = venda.Nota.Serie.Value,
                    Numero = venda.Nota.Numero.Value,
                    Motivo = "A venda não foi concluída"
                });
            }
            finally
            {
                AmbienteSefaz.IniciarSefaz();
            }

            // With no answer from SEFAZ neither cancellation nor voiding is requested, and
            // DeveReenviar asks the caller to try the same note again later.
            Assert.IsFalse(resultado.FoiSolicitadoCancelamento || resultado.FoiSolicitadaInutilizacao);
            Assert.IsTrue(resultado.DeveReenviar);
        }

        [Test]
        public void InutilizarFaixa_Homologada()
        {
            // Two sales made in a row give the range's bounds; neither was emitted, so both
            // numbers are unused.
            var inicio = AmbienteSefaz.NovaVenda().Nota.Numero.Value;
            var fim = AmbienteSefaz.NovaVenda().Nota.Numero.Value;

            // Serie is fixed at 1 here rather than read from the sales, and Cnpj is the
            // environment's valid one.
            var resultado = Resolver<IClienteInutilizacaoSefaz>().SolicitarInutilizacaoDeNumeracao(new DadosInutilizacaoTeste
            {
                AmbienteEmissao = AmbienteEmissao.Homologacao,
                Motivo = "Numeração pulada por falha do sistema",
                Cnpj = AmbienteSefaz.CnpjValido,
                Serie = 1,
                NumeracaoInicio = inicio,
                NumeracaoFim = fim
            });

            Assert.IsTrue(resultado.Sucesso, resultado.Motivo);
            Assert.AreEqual("procInutNFe", resultado.Xml.DocumentElement.LocalName);
        }

        /// <summary>
        /// Property bag for IDadosCancelamento, filled only by Cancelamento.
        /// </summary>
        private class DadosCancelamentoTeste : IDadosCancelamento
        {
            public DateTime DataHora { get; set; }
            public string Motivo { get; set; }
            public string ProtocoloNotaAutorizada { get; set; }
            public string ChaveNotaAutorizada { get; set; }
            public AmbienteEmissao AmbienteEmissao { get; set; }
        }

        /// <summary>
        /// Property bag for IDadosNotaNaoUtilizada; the tests fill it from a new sale's note.
        /// </summary>
        private class DadosNotaNaoUtilizadaTeste : IDadosNotaNaoUtilizada
        {
            public AmbienteEmissao AmbienteEmissao { get; set; }
            public DateTime DataHoraEmissao { get; set; }
            public int Serie { get; set; }
            public int Numero { get; set; }
            public bool EmContingencia { get; set; }
            public string Motivo { get; set; }
            public string Chave { get; set; }
        }

        /// <summary>
        /// Property bag for IDadosInutilizacao, describing the range from NumeracaoInicio to
        /// NumeracaoFim.
        /// </summary>
        private class DadosInutilizacaoTeste : IDadosInutilizacao
        {
            public AmbienteEmissao AmbienteEmissao { get; set; }
            public string Motivo { get; set; }
            public long Cnpj { get; set; }
            public int Serie { get; set; }
            public int NumeracaoInicio { get; set; }
            public int NumeracaoFim { get; set; }
        }
    }
}
