/*
 * Pads nullable long values with leading zeros to 14 or 11 digits for XML, returning null when
 * there is no value.
 */
namespace Belririx.Core._4._0.Extensions
{
	public static class LongNullableExtensions
	{
		public static string FormatarCNPJParaXml(this long? valor)
		{
			return valor.HasValue ? valor.Value.ToString().PadLeft(14, '0') : null;
		}

		public static string FormatarCpfParaXml(this long? valor)
		{
			return valor.HasValue ? valor.Value.ToString().PadLeft(11, '0') : null;
		}
	}
}
