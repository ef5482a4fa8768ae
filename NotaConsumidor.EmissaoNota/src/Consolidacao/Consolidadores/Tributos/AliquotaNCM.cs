/*
 * Holds one row of the IBPT rate table: a code (an NCM or a service code), its Ex and type, and
 * four approximate tax percentages (federal national, federal imported, state and municipal).
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal class AliquotaNCM
    {
        internal AliquotaNCM(string ncm, string ex, string tipo, decimal nacionalFederal,decimal importadosFederal, decimal estadual, decimal municipal)
        {
            NCM = ncm;
            Ex = ex;
            Tipo = tipo;
            NacionalFederal = nacionalFederal;
            ImportadosFederal = importadosFederal;
            Estadual = estadual;
            Municipal = municipal;
        }

        public string NCM { get; set; }
        public string Ex { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// These are percentages, not fractions; the tax consolidator multiplies the item value by
        /// them and divides by 100.
        /// </summary>
        public decimal NacionalFederal { get; set; }
        public decimal ImportadosFederal { get; set; }
        public decimal Estadual { get; set; }
        public decimal Municipal { get; set; }
    }
}
