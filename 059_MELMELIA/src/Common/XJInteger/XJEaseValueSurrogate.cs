/*
 * Lets code branch on the concrete kind of an IXJEaseValue and serialize such values with
 * protobuf. Switch runs the first supplied handler that matches: IntValue first, then StringValue,
 * otherwise the default handler. XJEaseValueSurrogate uses Switch to record which kind it holds in
 * a type tag beside the value. Its ProtoConverter methods From and To convert between the
 * interface and the surrogate, and null maps to null both ways.
 */
using System;
using ProtoBuf;

namespace MELMELIA.Common.XJInteger
{
    public static class IXJEaseValueExtensions
    {
        public static void Switch(this IXJEaseValue value, Action<IntValue> @int = null,
                                                           Action<StringValue> @string = null,
                                                           Action<IXJEaseValue> @default = null)
        {
            // A value whose matching handler was not supplied falls through to @default. With no
            // @default supplied, nothing runs.
            if (@int is object && value is IntValue)
            {
                @int((IntValue)value);
            }
            else if (@string is object && value is StringValue)
            {
                @string((StringValue)value);
            }
            else if (@default is object)
            {
                @default(value);
            }
        }

        public static T Switch<T>(this IXJEaseValue value, Func<IntValue, T> @int = null,
                                                           Func<StringValue, T> @string = null,
                                                           Func<IXJEaseValue, T> @default = null)
        {
            if (@int is object && value is IntValue)
            {
                return @int((IntValue)value);
            }
            else if (@string is object && value is StringValue)
            {
                return @string((StringValue)value);
            }
            else if (@default is object)
            {
                return @default(value);
            }
            // With no applicable handler the result is default(T), for example null or 0.
            return default;
        }
    }
    [ProtoContract(SkipConstructor = true)]
    public class XJEaseValueSurrogate
    {
        [ProtoMember(1)]
        private WrappedType m_type;
        [ProtoMember(2)]
        public IntValue Int;
        [ProtoMember(3)]
        public StringValue String;

        public XJEaseValueSurrogate(IXJEaseValue value)
        {
            // Only IntValue and StringValue are recorded. The tag tells From which of the two
            // fields holds the value.
            value.Switch(@int: (IntValue i) => { this.Int = i; this.m_type = WrappedType.Int; },
                         @string: (StringValue s) => { this.String = s; this.m_type = WrappedType.String; });
        }

        /// <summary>
        /// The tag's numeric values go into the stream, so reordering or inserting members changes
        /// how data already written is read back.
        /// </summary>
        private enum WrappedType : byte
        {
            Int,
            String,
        }

        [ProtoConverter]
        public static IXJEaseValue From(XJEaseValueSurrogate surrogate)
        {
            if(surrogate is null)
            {
                return null;
            }

            // The tag decides which of the two fields is returned; a tag value outside the enum
            // gives null.
            switch (surrogate.m_type)
            {
                case WrappedType.Int:
                    return (IXJEaseValue)surrogate.Int;
                case WrappedType.String:
                    return (IXJEaseValue)surrogate.String;
                default:
                    return null;
            }
        }

        [ProtoConverter]
        public static XJEaseValueSurrogate To(IXJEaseValue value)
        {
            if (value is null)
            {
                return null;
            }

            return new XJEaseValueSurrogate(value);
        }
    }
}
