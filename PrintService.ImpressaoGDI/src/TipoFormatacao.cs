/*
 * Keeps formatting commands as named control strings, each built from char codes joined to
 * letters. Each expression starts with a char followed by a string, so + concatenates instead of
 * adding char codes. AvancarLinha uses ToString because a lone char is not a string. The fields
 * are public, static and not readonly, so any code can reassign them.
 */
namespace PrintService.ImpressaoGDI
{
    public class TipoFormatacao
    {
        public static string Negrito = ((char) 27) + "E" + ((char) 1);
        public static string Normal = ((char) 27) + "E" + ((char) 0);
        public static string Centro = ((char)27) + "a" + ((char)01);
        public static string Esquerda = ((char) 27) + "a" + ((char) 0);
        public static string Direita = ((char) 27) + "a" + ((char) 2);
        public static string CortarPapel = ((char) 29) + "V" + "B" + ((char) 1);
        public static string Sublinhado = ((char) 27) + "-" + ((char) 2);
        public static string NaoSublinhado = ((char) 27) + "-" + ((char) 0);
        public static string AvancarLinha = ((char) 10).ToString();
        public static string TamanhoFonteA = ((char) 27) + "M" + ((char) 0);
        public static string TamanhoFonteB = ((char) 27) + "M" + ((char) 1);
        public static string CaracterPortugues = ((char) 27) + "t" + ((char)2);
        public static string CaracterAmericaLatina = ((char) 27) + "R" + ((char)12);
        public static string ImprimirAvancarLinha = ((char) 27) + "d" + ((char)1);
        public static string EspacamentoEntreLinha0 = ((char) 27) + "3" + ((char)0);
    }
}
