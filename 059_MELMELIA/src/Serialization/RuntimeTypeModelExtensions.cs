using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf.Meta;

namespace MELMELIA.Serialization
{
    public static class RuntimeTypeModelExtensions
    {
        /// <summary>
        /// Shorthand method to support serializing <typeparamref name="TKey"/>, <typeparamref name="TValue"/> pairs.
        /// This is needed on each model registered as we come across it, in order to guarantee the correct determination of reference-ness
        /// and to avoid issues with unrecognised model types when deserializing derived types. Sadly marking up
        /// KeyValuePair itself with ProtobufReference attributes isn't enough and causes deserialization exceptions.
        /// Frustrating that we can't just say TypeDefinitionDictionary : Dictionary with a [ProtobufTYpe] etc.
        /// </summary>
        public static void RegisterKeyValuePair<TKey, TValue>(this RuntimeTypeModel model)
        {
            // Must be called once for each key/value type pair in use. The surrogate makes Value
            // serialize by reference.
            model[typeof(KeyValuePair<TKey, TValue>)].SetSurrogate(typeof(RefKeyValuePair<TKey, TValue>));
        }
        
        /// <summary>
        /// Registers T with tags 1..n for its public read/write properties, in name order. For
        /// example, with properties Name, Age and Id, Age gets 1, Id gets 2 and Name gets 3. A new
        /// property whose name sorts earlier renumbers every property after it, and existing data
        /// then no longer lines up.
        /// </summary>
        public static void ConfigureSimpleType<T>(this RuntimeTypeModel model)
        {
            var type = typeof(T);
            
            // Only a public parameterless constructor counts, because UseConstructor needs one to
            // create instances.
            var ctors = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, Type.EmptyTypes, null);
            if (ctors == null)
            {
                throw new InvalidOperationException($"Type {type.Name} does not have a public parameterless ctor");
            }
            
            var metaType = model.Add(type, true);
            metaType.UseConstructor = true;

            var propNames = type.GetProperties()
                .Where(p => p.CanRead && p.CanWrite)
                .OrderBy(p => p.Name)
                .Select(p => p.Name);

            var propIndex = 1;
            foreach (var propName in propNames)
            {
                metaType.Add(propIndex++, propName);
            }
        }
        
        public static T RoundTrip<T>(this RuntimeTypeModel model, T obj)
        {
            // Rewinds the stream before reading, so the result is a fresh copy built from the
            // serialized bytes.
            using (var stream = new MemoryStream())
            {
                model.Serialize(stream, obj);
                stream.Seek(0, SeekOrigin.Begin);
                return (T) model.Deserialize(stream, null, typeof(T));
            }
        }
    }
}
