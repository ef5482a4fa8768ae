using NotaConsumidor.Dominio.Contingencia;

namespace NotaConsumidor
{
    /// <summary>
    /// tpEmis values as the int the converter and the workflows pass around; the same numbers as
    /// TipoEmissaoNFCe.
    /// </summary>
    public static class TipoEmissao
    {
        public const int Normal = (int)TipoEmissaoNFCe.Normal;
        public const int ContingenciaOffline = (int)TipoEmissaoNFCe.ContingenciaOffline;

        public const int EmitindoDiretoNoWebService = Normal;
        public const int EmitidoEmContingenciaOffline = ContingenciaOffline;
    }
}
