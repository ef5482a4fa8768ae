/*
 * Holds the outcome of a consolidation as a status and a text description. ConsolidadorNFCe fills
 * these with a fixed success message or with the exception message.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao
{
    internal class RetornoConsolidacao
    {
        private StatusConsolidacaoNota statusConsolidacaoNota;
        private string descricao;

        internal RetornoConsolidacao(StatusConsolidacaoNota statusConsolidacaoNota, string descricao)
        {
            this.StatusConsolidacaoNota = statusConsolidacaoNota;
            this.Descricao = descricao;
        }

        internal StatusConsolidacaoNota StatusConsolidacaoNota
        {
            get { return statusConsolidacaoNota; }
            set { statusConsolidacaoNota = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        /// <summary>
        /// True only for the Erro status, so any other status value counts as no error.
        /// </summary>
        public bool OcorreuErro
        {
            get { return StatusConsolidacaoNota == StatusConsolidacaoNota.Erro; }
        }
    }
}
