/*
 * Holds a string as a ValueCore whose Width counts bits, eight per character, and provides
 * serialisation, comparison and concatenation over it. Every comparison operator, Equals and
 * CompareTo share one Compare and read only the sign of its result. Concatenation uses a
 * StringValueBuilder seeded with the left operand. ToString returns the Value property.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using MELMELIA.Common.Interfaces;

namespace MELMELIA.Common.XJInteger
    {
    [Serializable]
    public partial struct StringValue : IXJEaseValue, ISerializable, IComparable<StringValue>, IEquatable<StringValue>
        {
        /// <summary>
        /// The shared empty value. With the + operator it returns the other operand unchanged.
        /// </summary>
        public readonly static StringValue Empty = new StringValue("");


        /// <summary>
        /// Holds the bit width and storage of the characters; Length derives the character count
        /// from Width.
        /// </summary>
        internal ValueCore Data;


        #region Constructor

        /// <summary>
        /// Rebuilds the ValueCore from serialisation data; GetObjectData writes it back through the
        /// same ValueCore.
        /// </summary>
        public StringValue(SerializationInfo info, StreamingContext context)
            {
            ValueCore data = new ValueCore(info, context);
            Data = data;
            }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            Data.GetObjectData(info, context);
            }

        #region Conversions
        /// <summary>
        /// Lets a plain String be passed wherever a StringValue is expected.
        /// </summary>
        public static implicit operator StringValue(String value)
            {
            return new StringValue(value);
            }

        #endregion // Conversions
        #endregion // Constructor


        #region Properties
        public int Length
            {
            get
                {
                // Eight bits make one character, so Width 24 gives Length 3. Any bits past a
                // multiple of 8 are dropped by the shift.
                return (int)Data.Width >> 3;
                }
            }


        public uint Width
            {
            get
                {
                return Data.Width;
                }
            }
        #endregion // Properties

        #region Methods
        public byte[] GetByteArrayValue()
            {
            return Data.GetByteArrayValue();
            }

        /// <summary>
        /// Passes start and count unchanged to the three-argument Select, with false.
        /// </summary>
        public StringValue Select(uint start, uint count)
            {
            return Select(start, count, false);
            }

        public void WriteToStream(Stream stream)
            {
            Data.WriteToStream(stream);
            }
        #endregion // Methods

        #region Operator overloads

        #region StringValue case

        /// <summary>
        /// All six operators share Compare, so they order and equate values the same way as Equals
        /// and CompareTo.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator ==(StringValue a, StringValue b)
            {
            return Compare(a, b) == 0;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(StringValue a, StringValue b)
            {
            return Compare(a, b) != 0;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator <(StringValue a, StringValue b)
            {
            return Compare(a, b) < 0;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator <=(StringValue a, StringValue b)
            {
            return Compare(a, b) <= 0;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator >(StringValue a, StringValue b)
            {
            return Compare(a, b) > 0;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator >=(StringValue a, StringValue b)
            {
            return Compare(a, b) >= 0;
            }

        [return: MarshalAs( UnmanagedType.U1 )]
        public Boolean Equals(StringValue other)
            {
            return Compare(this, other) == 0;
            }

        public int CompareTo(StringValue other)
            {
            return Compare(this, other);
            }

        public static StringValue operator +(StringValue a, StringValue b)
            {
            // Simple concatenation optimisations
            if (a.Length == 0)
                return b;
            // An empty operand returns the other one unchanged, without building a new value.
            if (b.Length == 0)
                return a;

            // The builder starts from a with room for both lengths, then SetChars writes b from
            // character a.Length. For "ab" + "cde" it is sized to 5 and "cde" is written from
            // index 2.
            StringValueBuilder builder = new StringValueBuilder(a, (uint)(a.Length + b.Length));
            builder.SetChars(b, (uint)a.Length, (uint)b.Length);
            return builder.Build();
            }
        #endregion // End StringValue case

        #endregion // Operator overloads

        public override string ToString()
            {
            return Value;
            }
        }
    }
