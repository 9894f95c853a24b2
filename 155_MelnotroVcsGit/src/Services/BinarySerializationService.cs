/*
 * Converts objects to and from byte arrays with the binary formatter, and a null input gives a
 * null result either way. Serialization errors are caught and become a null result. The type
 * binder throws SerializationException for types outside T's assembly, so such payloads also come
 * back as null, while other exceptions propagate.
 */
using System.IO;

using Melnotro.Vcs.Git.Contracts.Interfaces.Services;

namespace Melnotro.Vcs.Git.Services
{
    public class BinarySerializationService : ISerializationService<byte[]>
    {
        public T Deserialize<T>(byte[] target)
            where T : class, new()
        {
            if (target == null)
            {
                return default(T);
            }

            try
            {
                using (var memoryStream = new MemoryStream(target))
                {
                    // The binder resolves types against assemblies already loaded in this process,
                    // matching by name and ignoring version, and binds only types of T's assembly.
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                    {
                        Binder = new BinarySerializationTypeBinder(typeof(T).Assembly)
                    };
                    return (T)formatter.Deserialize(memoryStream);
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return default(T);
            }
        }

        public byte[] Serialize<TFrom>(TFrom target)
            where TFrom : class, new()
        {
            if (target == null)
            {
                return null;
            }

            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(memoryStream, target);
                    // ToArray copies only the written bytes, whatever the capacity of the stream's
                    // buffer.
                    return memoryStream.ToArray();
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return null;
            }
        }
    }
}
