using System;
using System.Globalization;
using JetBrains.Annotations;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Object wrapper that formats a value with preceding and trailing text.
    /// If the value is empty then empty string is returned (so that the resulting message will not have the text appear just before punctuation).
    /// </summary>
    public class OptionalErrorArgument
    {
        /// <summary>
        /// Initialises an instance of an <see cref="OptionalErrorArgument"/>.
        /// </summary>
        /// <param name="preText">Optional text to appear before the argument. Set to empty string to have no pre-text. Null is not allowed.</param>
        /// <param name="postText">Optional text to appear after the argument. Set to empty string to have no post-text. Null is not allowed.</param>
        public OptionalErrorArgument([NotNull] string preText, [NotNull] string postText)
        {
            PreText = preText;
            PostText = postText;
        }

        /// <summary>
        /// Gets the preceding text.
        /// </summary>
        [NotNull]
        public string PreText { get; }

        /// <summary>
        /// Gets the trailing text.
        /// </summary>
        [NotNull]
        public string PostText { get; }

        /// <summary>
        /// Wraps the object in an <see cref="OptionalErrorArgument"/>-aware object.
        /// </summary>
        public object Apply(object obj)
        {
            // A null value becomes an empty string, so neither the pre-text nor the post-text
            // appears; for example pre-text " on pin " and value null yield "" rather than " on
            // pin ".
            return obj == null ? "" : (object)new FormatProxy(obj, PreText, PostText);
        }

        private class FormatProxy : IFormattable
        {
            [NotNull]
            private readonly object m_arg;
            [NotNull]
            private readonly string m_preText;
            [NotNull]
            private readonly string m_postText;

            public FormatProxy([NotNull] object obj, [NotNull] string preText, [NotNull] string postText)
            {
                m_arg = obj;
                m_preText = preText;
                m_postText = postText;
            }

            /// <summary>
            /// The format string is passed through to the wrapped value, so "{0:X}" still applies
            /// to a wrapped number and the surrounding text is added around the result.
            /// </summary>
            public string ToString(string format, IFormatProvider formatProvider)
            {
                return m_preText + FormatArg(format, formatProvider) + m_postText;
            }

            public override string ToString()
            {
                return ToString("", CultureInfo.CurrentCulture);
            }

            [NotNull]
            private string FormatArg(string format, IFormatProvider formatProvider)
            {
                // Non-formattable values ignore the format and provider and fall back to their own
                // ToString.
                if (m_arg is IFormattable fa) return fa.ToString(format, formatProvider);
                return m_arg.ToString();
            }
        }
    }
}
