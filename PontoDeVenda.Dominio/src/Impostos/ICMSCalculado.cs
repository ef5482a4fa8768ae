namespace PontoDeVenda.Dominio.Impostos
{
    /// <summary>
    /// The ICMS of an item as it goes on the note (modBC, vBC, pICMS, vICMS, pFCP, vFCP).
    /// </summary>
    public class ICMSCalculado
    {
        /// <summary>
        /// Modality of the base; 3 is the value of the operation.
        /// </summary>
        public const int ModalidadeValorOperacao = 3;

        public virtual int? ModalidadeBaseCalculo { get; set; }

        public virtual decimal? ValorBaseCalculo { get; set; }

        public virtual decimal? Aliquota { get; set; }

        public virtual decimal? Valor { get; set; }

        public virtual decimal? AliquotaFCP { get; set; }

        public virtual decimal? ValorFCP { get; set; }
    }
}
