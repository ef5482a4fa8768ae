/*
 * Deep-copies a value by serializing it with BinaryFormatter into a memory stream and
 * deserializing it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Belririx.Core._4._0.Extensions
{
    public static class ObjectExtensions
    {
        public static T Clone<T>(this T source)
        {
            // The check uses the static type T and runs before the null check, so even a null
            // source of a non-serializable type throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            var formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                stream.Seek(0, SeekOrigin.Begin);                    
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
