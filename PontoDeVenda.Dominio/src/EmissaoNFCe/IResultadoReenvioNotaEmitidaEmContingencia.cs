/*
 * Outcome of resending a contingency note: success, whether to resend again, reason and the
 * generated note data.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IResultadoReenvioNotaEmitidaEmContingencia
    {
        bool Sucesso { get; }
        bool DeveReenviar { get; }
        string Motivo { get; }
        IDadosNotaGerada DadosNota { get; }
    }
}
