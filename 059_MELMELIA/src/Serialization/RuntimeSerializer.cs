/*
 * Holds one lazily built protobuf-net RuntimeTypeModel that every serialize, deserialize, schema
 * and round-trip helper here shares. The model registers surrogates for several project value
 * types and for IntPtr, then lets each registered ISerializerModule add its own configuration.
 * Registering a new module clears the cached model, so the next access rebuilds it with that
 * module included. The stream helpers use Base128 length prefixes with field number 1, the format
 * the pipe client and server exchange.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using MELMELIA.Common;
using MELMELIA.Common.Serialization;
using MELMELIA.Common.XJInteger;
using ProtoBuf;
using ProtoBuf.Meta;

namespace MELMELIA.Serialization
{
    public static class RuntimeSerializer
    {
        private static readonly ConcurrentDictionary<Type, ISerializerModule> m_modules = new ConcurrentDictionary<Type, ISerializerModule>();
        private static RuntimeTypeModel m_model;
        /// <summary>
        /// The model is built on first use and reused until RegisterModule clears the field. A
        /// model already returned to a caller keeps its earlier configuration.
        /// </summary>
        public static RuntimeTypeModel Model => m_model ?? (m_model = CreateModel());

        public static void Serialize<T>(Stream stream, T obj)
        {
            Model.Serialize(stream, obj);
        }

        public static void Serialize<T>(SerializationInfo info, StreamingContext context, T obj)
            where T : class, ISerializable
        {
            Model.Serialize(info, context, obj);
        }

        public static void SerializeToStream<T>(Stream stream, T obj)
        {
            Model.SerializeWithLengthPrefix(stream, obj, typeof(T), PrefixStyle.Base128, 1);
        }

        public static T Deserialize<T>(Stream stream)
            => (T) Model.Deserialize(stream, null, typeof(T));

        /// <summary>
        /// OfType drops any deserialized item that is not a T, including nulls.
        /// </summary>
        public static IEnumerable<T> DeserializeItems<T>(Stream stream)
            => Model.DeserializeItems(stream, typeof(T), PrefixStyle.Base128, 1, null).OfType<T>();

        public static void Merge<T>(SerializationInfo info, StreamingContext context, T obj)
            where T : class, ISerializable
        {
            Model.Merge(info, context, obj);
        }

        public static T RoundTrip<T>(T obj) => Model.RoundTrip(obj);

        public static string GetSchema<T>() => Model.GetSchema(typeof(T));

        public static void RegisterModule(ISerializerModule module)
        {
            // Modules are keyed by their runtime type, so registering a second instance of the
            // same module class is ignored and leaves the cached model in place.
            if (m_modules.TryAdd(module.GetType(), module))
            {
                m_model = null;
            }
        }

        public static void RegisterModules(params ISerializerModule[] modules)
        {
            foreach (var module in modules)
            {
                RegisterModule(module);
            }
        }

        private static RuntimeTypeModel CreateModel()
        {
            var model = TypeModel.Create();
            // Types that give no explicit member numbers get tags inferred from member names,
            // taken in alphabetical order.
            model.InferTagFromNameDefault = true;
            model
                .Add(typeof(FileLocation), false)
                .SetSurrogate(typeof(FileLocationSurrogate));

            model
                .Add(typeof(IXJEaseValue), false)
                .SetSurrogate(typeof(XJEaseValueSurrogate));

            model
                .Add(typeof(IntValue), false)
                .SetSurrogate(typeof(IntValueSurrogate));

            model
                .Add(typeof(StringValue), false)
                .SetSurrogate(typeof(StringValueSurrogate));

            model
                .Add(typeof(IntPtr), false)
                .SetSurrogate(typeof(IntPtrSurrogate));
            
            foreach (var module in m_modules.Values)
            {
                module.Configure(model);
            }

            return model;
        }
    }
}
