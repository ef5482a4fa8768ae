/*
 * Turns an int count of units into bytes using powers of 1024. For example, 2.Mb() is 2 × 1024 ×
 * 1024 = 2097152.
 */
namespace Belririx.Core._4._0.Extensions
{
    public static class UnidadeMedidaBytesExtensions
    {
        public static int bytes(this int val)
        {
            return val;
        }

        public static int Kb(this int val)
        {
            return val * 1024;
        }

        public static int Mb(this int val)
        {
            return val.Kb() * 1024;
        }

        public static long Gb(this int val)
        {
            // The long comes only from the final 1024L multiply; Mb itself is computed as int.
            return val.Mb() * 1024L;
        }

        public static long Tb(this int val)
        {
            return val.Gb() * 1024;
        }
    }
}
