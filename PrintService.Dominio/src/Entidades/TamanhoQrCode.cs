namespace PrintService.Dominio.Entidades
{
    using System;

    /// <summary>
    /// Enumerador com os tamalhos de QrCode (largura x altura) para impressoras térmicas
    /// </summary>
    [Serializable]
    public enum TamanhoQrCode
    {
        /// <summary>
        /// Size of a QR code on thermal printers.
        /// </summary>
        Impressao_Tres_E_Meio = 0,

        Impressao_Dois_E_Meio = 1
    }
}
