/*
 * Treats a null error reference as success. HOUVE_ERRO is true for any non-null object, and
 * RETORNAR_SUCESSO ignores its receiver and always returns null.
 */
using Belririx.Core.Erro;

namespace Belririx.Core._4._0.Extensions
{
    public static class IErroSistemaBelririxExtension
    {
        private static readonly ErroSistemaBelririx SUCESSO = null;

        public static bool HOUVE_ERRO(this IErroSistemaBelririx erroSistemaBelririx)
        {
            return !ReferenceEquals(erroSistemaBelririx, SUCESSO);
        }

        public static IErroSistemaBelririx RETORNAR_SUCESSO(this IErroSistemaBelririx erroSistemaBelririx)
        {
            return SUCESSO;
        }
    }
}
