/*
 * Turns the point of sale's voiding data into a TInutNFe, passes it to the transmitter and maps
 * the transmitter's result to IResultadoInutilizacaoNota. Environment, CNPJ, series, range and
 * reason come from the request. The UF code is read from the emitter data provider on each call.
 */
using System.Reflection;
using System.Xml;
using log4net;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Inutilizacoes;

namespace NotaConsumidor.InutilizacaoNota.Clientes
{
    /// <summary>
    /// Entrada do ponto de venda para inutilizar uma faixa de numeração da série; a UF é a do
    /// emissor.
    /// </summary>
    internal class ClienteInutilizacaoSefaz : IClienteInutilizacaoSefaz
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IProvedorDadosEmissorNota provedorDadosEmissorNota;
        private readonly ITransmissorInutilizacaoSefaz transmissorInutilizacao;

        public ClienteInutilizacaoSefaz(IProvedorDadosEmissorNota provedorDadosEmissorNota, ITransmissorInutilizacaoSefaz transmissorInutilizacao)
        {
            this.provedorDadosEmissorNota = provedorDadosEmissorNota;
            this.transmissorInutilizacao = transmissorInutilizacao;
        }

        public IResultadoInutilizacaoNota SolicitarInutilizacaoDeNumeracao(IDadosInutilizacao dadosInutilizacao)
        {
            // AmbienteEmissao is cast to TipoAmbiente and then to its integer code, and the range
            // ends reach TInutNFe.Criar exactly as given.
            var inutilizacao = TInutNFe.Criar(
                (int)(TipoAmbiente)dadosInutilizacao.AmbienteEmissao,
                dadosInutilizacao.Cnpj,
                provedorDadosEmissorNota.ObterDadosEmissor().CodigoUF,
                dadosInutilizacao.Serie,
                dadosInutilizacao.NumeracaoInicio,
                dadosInutilizacao.NumeracaoFim,
                dadosInutilizacao.Motivo);

            var retornoTransmissao = transmissorInutilizacao.Transmitir(inutilizacao);
            // Sucesso is true only for an authorized voiding. Rejections and errors both give
            // false and differ only in Motivo. Xml stays null unless the voiding was authorized.
            var retorno = new RetornoInutilizacaoNota
            {
                Sucesso = retornoTransmissao.FoiAutorizado,
                Motivo = retornoTransmissao.Motivo,
                Xml = retornoTransmissao.XmlInutilizacao
            };

            logger.DebugFormat("Retornando ao PDV: {0}", retornoTransmissao);

            return retorno;
        }

        private class RetornoInutilizacaoNota : IResultadoInutilizacaoNota
        {
            public string Motivo { get; set; }
            public bool Sucesso { get; set; }
            public XmlDocument Xml { get; set; }
        }
    }
}
