using System;
using JetBrains.Annotations;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Base class for linkable items which are just text.
    /// </summary>
    public abstract class SimpleTextLinkableItemBase : LinkableItemBase
    {
        [NotNull]
        private readonly string m_message;

        /// <summary>
        /// Initialises an instance of a <see cref="SimpleTextLinkableItemBase"/>.
        /// </summary>
        /// <param name="message">The message that will be formatted.</param>
        protected SimpleTextLinkableItemBase([NotNull] string message)
        {
            m_message = message;
        }

        [NotNull]
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            // Format and provider are ignored because the text is fixed.
            return ToString();
        }

        [NotNull]
        public override string ToString()
        {
            return m_message;
        }

        public override bool Equals(LinkableItemBase other)
        {
            // Any two text items with the same message are equal, whatever their concrete
            // subclass; GetHashCode follows the same rule.
            return (other is SimpleTextLinkableItemBase o) && m_message == o.m_message;
        }

        public override int GetHashCode()
        {
            return m_message.GetHashCode();
        }
    }
}
