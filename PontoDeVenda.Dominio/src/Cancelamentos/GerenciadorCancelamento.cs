/*
 * Cancels a sale's authorized NFC-e and records the cancellation, through one of two paths.
 * Cancelar checks the sale, sends the request to the tax authority client, reads the event
 * protocol from the response and records the cancellation inside a unit of work of its own.
 * CancelarVendaComNumeracaoNaoUtilizada receives an answer that was already obtained. It first
 * copies the authorized key, protocol and XML onto the sale, then records the cancellation without
 * opening a transaction. Both paths end in RegistrarCancelamento, which archives the response XML,
 * marks the sale cancelled and saves the new Cancelamento and the sale. Refusals go back through
 * the command's result and are never thrown.
 */
using System;
using System.Linq;
using System.Xml;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.Repositorios;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Cancelamentos.Entidades;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Varejo.Core.Ambiente;
using Varejo.Horario;

namespace PontoDeVenda.Dominio.Cancelamentos
{
    /// <summary>
    /// Cancels the authorized note of a sale with the tax authority and records the cancellation.
    /// </summary>
    internal class GerenciadorCancelamento : IGerenciadorCancelamento
    {
        /// <summary>
        /// This client is the only member that talks to the authority. Every other dependency
        /// stores or stamps data locally.
        /// </summary>
        private readonly IClienteCancelamentoSefaz clienteCancelamentoSefaz;
        private readonly IRepositorioCancelamento repositorioCancelamento;
        private readonly IRepositorioVendas repositorioVendas;
        private readonly IArmazenadorNFCe armazenadorNFCe;
        private readonly IProvedorDataHora provedorDataHora;
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;
        private readonly ICompactadorDescompactador compactadorDescompactador;
        /// <summary>
        /// Only Cancelar uses the factory. The unused-number path runs inside whatever transaction
        /// its caller has open.
        /// </summary>
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        public GerenciadorCancelamento(IClienteCancelamentoSefaz clienteCancelamentoSefaz, IRepositorioCancelamento repositorioCancelamento,
            IRepositorioVendas repositorioVendas, IArmazenadorNFCe armazenadorNFCe, IProvedorDataHora provedorDataHora,
            IArmazenadorArquivosCompactados armazenadorArquivosCompactados, ICompactadorDescompactador compactadorDescompactador,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
            this.compactadorDescompactador = compactadorDescompactador;
            this.clienteCancelamentoSefaz = clienteCancelamentoSefaz;
            this.repositorioCancelamento = repositorioCancelamento;
            this.repositorioVendas = repositorioVendas;
            this.armazenadorNFCe = armazenadorNFCe;
            this.provedorDataHora = provedorDataHora;
        }

        /// <summary>
        /// Only an authorized note can be cancelled; a refusal comes back in the command's result.
        /// </summary>
        public void Cancelar(ComandoCancelarNota comandoCancelarNota)
        {
            var venda = comandoCancelarNota.Venda;
            // Both authorized statuses are accepted. A sale with no authorization protocol is
            // refused even when its status says authorized, because the request below needs its
            // NumeroProtocolo.
            if ((venda.StatusNFCe != StatusNotaConsumidor.Autorizada && venda.StatusNFCe != StatusNotaConsumidor.AutorizadaQueDeveriaSerCancelada)
                || venda.Nota.ProtocoloAutorizacao == null)
            {
                comandoCancelarNota.Resultado.Falha("Somente vendas com a nota autorizada podem ser canceladas.");
                return;
            }

            // The same Brasília timestamp goes into the request and onto the stored Cancelamento,
            // so the two always agree.
            var dataHora = provedorDataHora.HorarioBrasilia;
            var resultado = clienteCancelamentoSefaz.SolicitarCancelamento(new DadosCancelamento
            {
                DataHora = dataHora,
                Motivo = comandoCancelarNota.Motivo,
                ProtocoloNotaAutorizada = venda.Nota.ProtocoloAutorizacao.NumeroProtocolo,
                ChaveNotaAutorizada = venda.Nota.Chave,
                AmbienteEmissao = venda.AmbienteEmissao
            });

            // On refusal nothing is archived and the sale keeps its status. The authority's reason
            // is passed on unchanged.
            if (!resultado.Sucesso)
            {
                comandoCancelarNota.Resultado.Falha(resultado.Motivo);
                return;
            }

            // The event's protocol (nProt of retEvento) stands in the returned procEventoNFe.
            var protocolo = resultado.Xml?.GetElementsByTagName("nProt").Cast<XmlNode>().LastOrDefault()?.InnerText;

            // The venda/cancelar route opens no transaction, so the record is saved in its own.
            using (var unitOfWork = unitOfWorkFactory.Criar())
                unitOfWork.ExecutarEmTransacao(() => RegistrarCancelamento(venda, comandoCancelarNota.Motivo, protocolo, dataHora, resultado.Xml));
            // Success is reported only after ExecutarEmTransacao returns. The protocol read above
            // is null when the response has no XML or no nProt element, and the record is still
            // saved with it.
            comandoCancelarNota.Resultado.Sucesso();
        }

        /// <summary>
        /// The unused number turned out to be an authorized note: its authorization is recorded on
        /// the sale before the sale is marked cancelled.
        /// </summary>
        public void CancelarVendaComNumeracaoNaoUtilizada(Venda venda, IDadosNotaNaoUtilizada dadosOperacao, IResultadoNotaNaoUtilizada resultadoCancelamento)
        {
            var dadosVenda = resultadoCancelamento.DadosVenda;
            if (dadosVenda != null)
            {
                // The key and protocol are taken from the authority's answer and replace whatever
                // the sale held.
                venda.Nota.Chave = dadosVenda.Chave;
                venda.Nota.AtualizarProtocoloAutorizacao(dadosVenda.Protocolo, dadosVenda.DataHoraAutorizacao);
                // Without XML, only the key and protocol change and IdArquivoAutorizacao keeps its
                // previous value.
                if (dadosVenda.Xml != null)
                    armazenadorNFCe.ArmazenarXmlAutorizado(dadosVenda.Xml, venda);
            }

            // The caller gives no cancellation time, so the current Brasília time is used.
            // DadosCancelamento is read without a null check, so the result must carry it.
            RegistrarCancelamento(venda, dadosOperacao.Motivo, resultadoCancelamento.DadosCancelamento.Protocolo, provedorDataHora.HorarioBrasilia,
                resultadoCancelamento.DadosCancelamento.Xml);
        }

        /// <summary>
        /// Both protocolo and xml may be null. Callers must save within a transaction, because the
        /// file, the cancellation and the sale are written by separate calls.
        /// </summary>
        private void RegistrarCancelamento(Venda venda, string motivo, string protocolo, DateTime dataHora, XmlDocument xml)
        {
            // The value stays null when there is no XML, so the Cancelamento then points at no
            // archived file.
            long? idArquivoXml = null;
            if (xml != null)
            {
                var arquivo = new Arquivo(compactadorDescompactador.CompactarXml(xml));
                armazenadorArquivosCompactados.Armazenar(arquivo);
                // The id is read only after Armazenar, so that it refers to the stored file.
                idArquivoXml = arquivo.Id;
            }

            // The order is: mark the sale cancelled, add the record to its collection, save the
            // record on its own, and save the sale last.
            venda.Cancelar();
            var cancelamento = new Cancelamento(venda, motivo, protocolo, dataHora, idArquivoXml);
            venda.Cancelamentos.Add(cancelamento);
            repositorioCancelamento.Salvar(cancelamento);
            repositorioVendas.Salvar(venda);
        }

        /// <summary>
        /// Carries the request fields to the client. It is filled only in Cancelar.
        /// </summary>
        private class DadosCancelamento : IDadosCancelamento
        {
            public DateTime DataHora { get; set; }
            public string Motivo { get; set; }
            public string ProtocoloNotaAutorizada { get; set; }
            public string ChaveNotaAutorizada { get; set; }
            public AmbienteEmissao AmbienteEmissao { get; set; }
        }
    }
}
