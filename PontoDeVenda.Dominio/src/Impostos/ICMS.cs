namespace PontoDeVenda.Dominio.Impostos
{
    /// <summary>
    /// What the ICMS of an item is computed from: the base value, the rate, the optional FCP rate
    /// and the optional base reduction, all rates in percent.
    /// </summary>
    public class ICMS
    {
        public virtual decimal ValorBaseCalculo { get; set; }

        public virtual decimal Aliquota { get; set; }

        public virtual decimal? AliquotaFCP { get; set; }

        public virtual decimal? PercentualReducaoBaseCalculo { get; set; }
    }
}
