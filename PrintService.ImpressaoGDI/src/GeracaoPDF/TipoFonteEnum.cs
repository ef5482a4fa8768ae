namespace PrintService.ImpressaoGDI.GeracaoPDF
{
    /// <summary>
    /// Determina os tipos de fontes
    /// </summary>
    public enum TipoFonteEnum
    {
        /// <summary>
        /// Utilizará o tipo de fonte padrão
        /// </summary>
        Padrao,

        /// <summary>
        /// Utilizará o tipo de fonte definido
        /// </summary>
        Definido
    }
}
