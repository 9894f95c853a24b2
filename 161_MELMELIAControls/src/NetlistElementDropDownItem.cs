/*
 * Represents one drop-down row. Its text is split into left, bold and right parts for drawing, and
 * a separate display string is what ToString returns and what gets written into the combo box. A
 * row may carry a descriptor and flags for match and perfect match. Equality uses the descriptor
 * when present and the display string otherwise.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public class NetlistElementDropDownItem : IEquatable<NetlistElementDropDownItem>
    {
        private string m_displayString;

        public NetlistElementDropDownItem(string lhsString, string boldString, string rhsString, string displayString, IDescriptor item, bool match, bool perfectMatch)
        {
            LhsString = lhsString;
            BoldString = boldString;
            RhsString = rhsString;
            m_displayString = displayString;
            Item = item;
            IsMatch = match;
            IsPerfectMatch = perfectMatch;
        }

        /// <summary>
        /// Builds a message or separator row: an empty display string, no descriptor and not a
        /// match.
        /// </summary>
        public NetlistElementDropDownItem(string plainString)
        {
            LhsString = plainString;
            BoldString = null;
            RhsString = null;
            m_displayString = "";
            Item = null;
            IsMatch = false;
            IsPerfectMatch = false;
        }

        public string LhsString { get; }

        public string BoldString { get; }

        public string RhsString { get; }
        
        public IDescriptor Item { get; }

        public bool IsMatch { get; }

        public bool IsPerfectMatch { get; }

        public string Text
        {
            get { return LhsString + BoldString + RhsString; }
        }

        public override string ToString()
        {
            return m_displayString;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NetlistElementDropDownItem);
        }

        /// <summary>
        /// Two rows without descriptors are equal when their display strings match, so any two
        /// plain rows (both "") compare equal.
        /// </summary>
        public bool Equals(NetlistElementDropDownItem other)
        {
            if (other == null)
            {
                return false;
            }

            if (Item == null)
            {
                return m_displayString == other.m_displayString;
            }

            return Item.Equals(other.Item);
        }

        /// <summary>
        /// Uses the same field that Equals compares, so equal rows hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (Item != null)
            {
                return Item.GetHashCode();
            }

            return m_displayString.GetHashCode();
        }
    }
}
