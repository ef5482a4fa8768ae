/*
 * Mutable result of resending a note emitted in contingency, exposed through the point-of-sale
 * domain interface; all four values are field-backed properties with public setters.
 */
namespace NotaConsumidor.EmissaoNota.Workflows
{
    class RetornoEmissaoNotaReenvioContingencia : PontoDeVenda.Dominio.EmissaoNFCe.IResultadoReenvioNotaEmitidaEmContingencia
    {
        private bool _sucesso;
        private PontoDeVenda.Dominio.EmissaoNFCe.IDadosNotaGerada _dadosNota;
        private string _motivo;
        private bool _deveReemitir;

        public bool Sucesso { get { return _sucesso; } set { _sucesso = value; } }
        public PontoDeVenda.Dominio.EmissaoNFCe.IDadosNotaGerada DadosNota { get { return _dadosNota; } set { _dadosNota = value; } }
        public string Motivo { get { return _motivo; } set { _motivo = value; } }
        public bool DeveReenviar { get { return _deveReemitir; } set { _deveReemitir = value; } }
    }
}
