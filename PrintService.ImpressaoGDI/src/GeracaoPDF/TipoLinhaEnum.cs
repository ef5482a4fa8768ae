namespace PrintService.ImpressaoGDI.GeracaoPDF
{
    /// <summary>
    /// Determina os tipos de linhas, na horizontal ou vertical
    /// </summary>
    public enum TipoLinhaEnum
    {
        /// <summary>
        /// Linha na horizontal
        /// </summary>
        Horizontal,

        /// <summary>
        /// Linha na vertical
        /// </summary>
        Vertical
    }
}
