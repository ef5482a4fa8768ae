using System;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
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
            var emissor = provedor.ObterDadosEmissor();
            int codigoUF = emissor.CodigoUF;
            long cpfCnpj = emissor.CNPJ;
            // The key is rebuilt from the sale and issuer data, not read from storage; model 65 is
            // passed, and the last argument is 9 for a contingency sale and 1 otherwise. Nota's
            // date, series and number must be set or Value throws.
            ChaveNFCe chave = new ChaveNFCe(codigoUF, venda.Nota.DataHoraEmissao.Value, cpfCnpj, 65, venda.Nota.Serie.Value, venda.Nota.Numero.Value, venda.EmissaoEmContingencia ? 9 : 1);
            // The query carries the sale's own environment, so it goes to the same environment the
            // invoice was issued in.
            var resultado = transmissor.Transmitir(new DadosConsultaNota(chave.ToString(), venda.AmbienteEmissao));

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
