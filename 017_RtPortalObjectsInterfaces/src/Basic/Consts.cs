using System;
using System.Linq;

namespace Basic
{
    /// <summary>
    /// These are Windows message base values. Private messages are numbered as offsets from them.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// WM_APP is 0x8000 (32768). Application-private messages start here; for example, WM_APP +
        /// 1 is 32769.
        /// </summary>
        public const int WM_APP = 0x8000;

        /// <summary>
        /// WM_USER is 0x0400 (1024). Messages numbered from here are private to a window class.
        /// </summary>
        public const int WM_USER = 0x0400;
    }

    /// <summary>
    /// A set containing individual bits for each value in the specified enum.
    /// </summary>
    /// <typeparam name="T">an enum type.<br/>
    /// <b>Remarks:</b> the least value of T should be greater or equal to zero
    /// and the greatest value of T should fit in a byte;<br/>
    /// if these conditions are not satisfied then an exception will be raised.
    /// </typeparam>
    public struct SetInfo<T> where T : struct, System.IConvertible
    {
        /// <summary>
        /// size in bytes of a set containing individual bits for each value in the specified enum.
        /// </summary>
        public static readonly int Size;

        /// <summary>
        /// minimum value in T.
        /// </summary>
        public static readonly byte MinValue;

        /// <summary>
        /// maximum value in T.
        /// </summary>
        public static readonly byte MaxValue;


        /// <summary>
        /// This runs once per closed type T. Any exception it throws surfaces as
        /// TypeInitializationException on every later use of SetInfo&lt;T&gt;.
        /// </summary>
        static SetInfo()
        {
            // An enum with no values makes Min() throw InvalidOperationException.
            T[] values = (T[])Enum.GetValues(typeof(T));
            // ToByte throws OverflowException for a value below 0 or above 255. This is the check
            // behind the range rule stated in the type's remarks.
            MinValue = values.Min().ToByte(null);
            MaxValue = values.Max().ToByte(null);
            // The size counts whole bytes from the byte holding MinValue through the byte holding
            // MaxValue. For example, Min 3 and Max 17 give 17/8 - 3/8 + 1 = 2 - 0 + 1 = 3 bytes.
            // Min 8 and Max 15 give 1 byte.
            Size = MaxValue / 8 - MinValue / 8 + 1;
        }
    }
}
