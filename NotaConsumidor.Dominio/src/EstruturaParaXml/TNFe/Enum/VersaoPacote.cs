namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum
{
    /// <summary>
    /// Numbering follows list order rather than package name order: PL_006d is 3 and PL_005f is 4.
    /// Only 0 and 13 to 24 have configurations.
    /// </summary>
    public enum VersaoPacote 
    { 
        /// <summary>
        /// Valor para representar valor não configurado. Este valor não deve ser usado pelo que consome o sistema.
        /// </summary>
        NAO_CONFIGURADO = 0,

        PL_005c = 1,
        PL_005d = 2,
        PL_006d = 3,
        PL_005f = 4,
        PL_006g = 5,
        PL_006i = 6,
        PL_006n = 7,
        PL_006q = 8,
        PL_006r = 9,
        PL_006s = 10,
        PL_006v = 11,
        PL_007b = 12,

        PL_008a = 13,
        PL_008b = 14,
        PL_008c = 15,
        PL_008d = 16,
        PL_008e = 17,
        PL_008g = 18,
        PL_008h = 19,

        PL_009 = 20,
        PL_009_1_10 = 21,
        PL_009_1_50 = 22,
        PL_009_1_60 = 23,
        PL_009_2018_5 = 24
    }
}
