/*
 * Exposes HexdecimalHelper.ToHexadecimal as an extension method on byte arrays, passing the array
 * through unchanged.
 */
using Belririx.Core.Dominio.Servicos.Criptografia;

namespace Belririx.Core._4._0.Extensions
{
    public static class HexdecimalExtension
    {
        public static string ToHexadecimal(this byte[] conteudoBytes)
        {
            return HexdecimalHelper.ToHexadecimal(conteudoBytes);
        }
    }
}
