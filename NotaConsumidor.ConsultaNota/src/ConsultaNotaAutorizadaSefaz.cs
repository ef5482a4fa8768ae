using System;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.ObjetosDeValor;
using PontoDeVenda.Dominio.ConsultaNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.NotaNaoUtilizada;

namespace NotaConsumidor.ConsultaNota
{
    /// <summary>
    /// Marked obsolete so every use raises a compiler warning; the interface comment it refers to
    /// is where the removal reason lives.
    /// </summary>
    [Obsolete("Não deve ser utilizado porque vai ser removido. Ver comentário da interface.")]
    public class ConsultaNotaAutorizadaSefaz : IConsultaNotaAutorizadaSefaz
    {
        private readonly IProvedorDadosEmissorNota provedor;
        private readonly ITransmissorConsultaNotaSefaz transmissor;


        public ConsultaNotaAutorizadaSefaz(IProvedorDadosEmissorNota provedor, ITransmissorConsultaNotaSefaz transmissor)
        {
            this.provedor = provedor;
            this.transmissor = transmissor;
        }

        public IResultadoVenda Consultar(Venda venda)
        {
            // The key stored when the note was issued: a key rebuilt from the sale and issuer data
            // would carry a new random numeric code, a key SEFAZ never saw.
            ChaveNFCe chave = new ChaveNFCe(venda.Nota.Chave);
            // The query carries the sale's own environment, so it goes to the same environment the
            // invoice was issued in (the emission writes tpAmb as the same int).
            var resultado = transmissor.Transmitir(new DadosConsultaNota(chave.ToString(), (TipoAmbiente)venda.AmbienteEmissao));

            // Only key, protocol, time and XML are copied; the status flags of the reply are
            // dropped, so callers cannot tell authorized from denied here.
            var retorno = new DadosRetornoVenda()
                              {
                Chave = chave.ToString(),
                Protocolo = resultado.Protocolo,
                DataHoraAutorizacao = resultado.DataAutorizacao,
                Xml = resultado.XmlProtNFe
            };
            return retorno;
        }
    }
}
