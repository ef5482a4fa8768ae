/*
 * Outcome of issuing a note: success, contingency, whether the number should be reused, generated
 * data, reason and final message. StatusEmissaoNFCe starts at 1, leaving 0 undefined.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IResultadoEmissaoNota
    {
        bool NotaEmitidaComSucesso { get; }
        bool FoiEmContingencia { get; }
        bool DeveReutilizarNumeracao { get; }
        IDadosNotaGerada DadosNota { get; }
        string Motivo { get; }
        string MensagemFinal { get; }
    }

    public enum StatusEmissaoNFCe
    {
        Autorizada = 1,
        EmitidaEmContingencia = 2,
        ErroEmissao = 3
    }
}
