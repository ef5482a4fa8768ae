namespace Belririx.Core
{
    using System.Text;

    /// <summary>
    ///  Helper com m&eacute;todos para trabalhar com Hexdecimais
    /// </summary>
    public class HexdecimalHelper
    {
        /// <summary>
        /// Converte o array de byter em hexadecimal
        /// </summary>
        /// <param name="conteudoBytes">Array de byte para converter</param>
        /// <returns>HEXADECIMAL</returns>
        public static string ToHexadecimal(byte[] conteudoBytes)
        {
            // Each byte becomes exactly two lowercase hex digits, so the result is twice the input
            // length; a null array throws on Length.
            var sb = new StringBuilder();
            for (int i = 0; i < conteudoBytes.Length; i++)
            {
                sb.Append(conteudoBytes[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
