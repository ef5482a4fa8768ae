namespace NotaConsumidor.Dominio.Contingencia
{
    /// <summary>
    /// Indica se o documento será emitido normalmente sem contingência ou se está sendo emitido em um dos modos de contingência.
    /// </summary>
    public enum TipoEmissaoNFCe
    {
        Normal = 1,
        ContingenciaFs = 2,
        ContingenciaScan = 3,
        ContingenciaEpec = 4,
        ContingenciaFsDa = 5,
        ContingenciaSvcAN = 6,
        ContingenciaSvcRS = 7,
        /// <summary>
        /// Value 8 is unused; 9 is the only value that changes the QR code payload.
        /// </summary>
        ContingenciaOffline = 9
    }
}
