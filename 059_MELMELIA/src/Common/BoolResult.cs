/*
 * BoolResult carries either success or a failure with a message. Its true and false operators let
 * it stand in conditions and drive short-circuit && and ||: | keeps the first success and & keeps
 * the first failure. Handle hands a non-empty failure message to a callback and returns whether
 * the result succeeded.
 */
using System;

namespace MELMELIA.Common
{
    public class BoolResult: IEquatable<BoolResult>
    {
        public static BoolResult Success { get; } = new BoolResult(true, "");
        private readonly bool m_succeeded;
        private readonly string m_errorMessage;
        
        public static BoolResult Failure(string errorMessage)
        {
            return new BoolResult(false, errorMessage);
        }

        private BoolResult(bool success, string errorMessage)
        {
            m_succeeded = success;
            m_errorMessage = errorMessage;
        }

        /// <summary>
        /// Any string converts to a failure, so a method returning BoolResult can simply return its
        /// message.
        /// </summary>
        public static implicit operator BoolResult(string errorMessage)
        {
            return Failure(errorMessage);
        }

        public static BoolResult operator |(BoolResult x, BoolResult y)
        {
            return x ? x : y;
        }

        /// <summary>
        /// Failure("a") &amp; Failure("b") yields the "a" failure, because the test on x picks x
        /// once it is false.
        /// </summary>
        public static BoolResult operator &(BoolResult x, BoolResult y)
        {
            return x ? y : x;
        }

        public static bool operator true(BoolResult x)
        {
            return x.m_succeeded;
        }

        public static bool operator false(BoolResult x)
        {
            return !x.m_succeeded;
        }

        public bool Handle(Action<string> errorHandler)
        {
            if (m_succeeded)
            {
                return true;
            }

            // A failure whose message is null or empty skips the handler but still returns false.
            if (!string.IsNullOrEmpty(m_errorMessage))
            {
                errorHandler(m_errorMessage);
            }

            return false;
        }

        public bool Equals(BoolResult other)
        {
            // Two failures are equal only when their messages match.
            return other != null && m_succeeded == other.m_succeeded && m_errorMessage == other.m_errorMessage;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BoolResult);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(m_succeeded, m_errorMessage);
        }

        public override string ToString()
        {
            return m_succeeded ? "Success" : "Failed: " + m_errorMessage;
        }
    }
}
