using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>Argument checks that throw the standard argument exceptions and return the checked value.</summary>
    public static class Guard
    {
        public static T AgainstNull<T>(this T value, string paramName) where T : class
        {
            if (value == null)
                throw new ArgumentNullException(paramName);
            return value;
        }

        public static T AgainstNull<T>(this T value) where T : class => AgainstNull(value, "value");

        public static string AgainstNullOrEmptyString(string value, string paramName)
        {
            AgainstNull(value, paramName);
            if (value.Length == 0)
                throw new ArgumentException("Value cannot be empty.", paramName);
            return value;
        }

        public static IEnumerable<T> AgainstNullOrEmpty<T>(IEnumerable<T> value, string paramName)
        {
            AgainstNull(value, paramName);
            using (var e = value.GetEnumerator())
                if (!e.MoveNext())
                    throw new ArgumentException("Sequence cannot be empty.", paramName);
            return value;
        }

        public static int AgainstNegative(this int value, string paramName)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException(paramName, value, "Value cannot be negative.");
            return value;
        }

        public static int AgainstNegativeOrZero(int value, string paramName)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException(paramName, value, "Value must be positive.");
            return value;
        }

        public static T AgainstOutOfRange<T>(T value, T min, T max, string paramName) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
                throw new ArgumentOutOfRangeException(paramName, value, $"Value must be between {min} and {max}.");
            return value;
        }
    }
}

namespace MELMELIA.Common
{
    public static class ObjectExtensions
    {
        /// <summary>Whether the value equals any of the given ones.</summary>
        public static bool In<T>(this T value, params T[] values) => Array.IndexOf(values, value) >= 0;
    }
}

namespace MELMELIA.Common
{
    /// <summary>The I/O exception wrapping of <see cref="MELMELIA.IO.IoHelpers"/>, under the name older code calls it by.</summary>
    public static class Utils
    {
        public static void WrapIoExceptions(Action action, string filenameBeingAccessed = null) =>
            MELMELIA.IO.IoHelpers.WrapIoExceptions(action, filenameBeingAccessed);

        public static T WrapIoExceptions<T>(Func<T> action, string filenameBeingAccessed = null) =>
            MELMELIA.IO.IoHelpers.WrapIoExceptions(action, filenameBeingAccessed);
    }
}
