/*
 * Result of a note query: agent return code, a SituacaoOperacao, error text, the note key aliased
 * as ChaveNFe, and an optional emission date. SituacaoOperacao starts at 1, so a default value of
 * 0 matches no member.
 */
using System;
using ChaveNFe = NotaConsumidor.Dominio.ObjetosDeValor.ChaveNFCe;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Consultas
{
    public interface IRetornoConsulta
    {
        int RetornoConsultaAgente { get; }
        SituacaoOperacao SituacaoOperacao { get; }
        string DescricaoErro { get; }
        ChaveNFe Chave { get; }
        DateTime? DataEmissao { get; }
    }

    public enum SituacaoOperacao
    {
        Sucesso = 1,
        Erro = 2,
        Denegado = 3,
        SemValor = 4,
        Inexistente = 5,
        EmProcessamento = 6
    }
}
