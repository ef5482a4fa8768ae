/*
 * Copies a stream's contents into a byte array, taking a MemoryStream's whole contents directly
 * and otherwise copying from the current position.
 */
using System.IO;

namespace Belririx.Core._4._0.Extensions
{
	public static class StreamExtensions
	{
		public static byte[] ToByteArray(this Stream stream)
		{
			var memStream = stream as MemoryStream;
			if (memStream != null)
			{
				return memStream.ToArray();
			}
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				return memoryStream.ToArray();
			}
		}
	}
}
