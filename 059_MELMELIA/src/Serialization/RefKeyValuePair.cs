using System.Collections.Generic;
using ProtoBuf;

namespace MELMELIA.Serialization
{
    /// <summary>
    /// <see cref="KeyValuePair{TKey,TValue}"/> doesn't protobuf serialize properly when wrapped in a collection,
    /// or when it uses an object reference as a generic type. This type provides an auxiliary serialization surrogate
    /// compatible with default protobuf serialization to assist in serialization. This type is a good default way to support
    /// serialising generic collections.
    /// </summary>
    [ProtoContract]
    internal struct RefKeyValuePair<TKey, TValue>
    {
        [ProtoMember(1)] public readonly TKey Key;

        /// <summary>
        /// AsReference writes an object shared by several pairs once and restores it as one shared
        /// instance.
        /// </summary>
        [ProtoMember(2, AsReference = true)] public readonly TValue Value;

        public RefKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Together with the opposite conversion, this lets protobuf-net use this type as a
        /// surrogate for KeyValuePair in both directions.
        /// </summary>
        public static implicit operator KeyValuePair<TKey, TValue>(RefKeyValuePair<TKey, TValue> val)
        {
            return new KeyValuePair<TKey, TValue>(val.Key, val.Value);
        }

        public static implicit operator RefKeyValuePair<TKey, TValue>(KeyValuePair<TKey, TValue> val)
        {
            return new RefKeyValuePair<TKey, TValue>(val.Key, val.Value);
        }
    }
}
