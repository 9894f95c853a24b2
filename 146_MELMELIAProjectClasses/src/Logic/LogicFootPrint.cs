/*
 * Wraps a footprint designator string whose equality and hashing ignore case under the invariant
 * culture; an empty designator stands for the default footprint.
 */
using System;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses.Logic
{
    /// <summary>
    /// Designates the size and orientation of a given pin. Eg "DIP24". An empty designator denotes the default footprint.
    /// </summary>
    public class LogicFootPrint : IHasKey, IEquatable<LogicFootPrint>
    {
        public static readonly string EMPTY_FOOTPRINT_NAME = "Default";

        /// <summary>
        /// The constructor never stores null, so a null argument is treated the same as the default
        /// footprint.
        /// </summary>
        public LogicFootPrint(string footPrint)
        {
            Designator = footPrint ?? "";
        }

        public LogicFootPrint() : this("")
        {
        }

        public string Designator { get; set; }

        public string Key => Designator;

        public override string ToString()
        {
            // An empty designator displays as EMPTY_FOOTPRINT_NAME, so "" prints "Default".
            return Designator.Length != 0 ? Designator : EMPTY_FOOTPRINT_NAME;
        }

        public override bool Equals(object obj)
        {
            // A plain string compares as if it were wrapped in a LogicFootPrint, so
            // Equals("dip24") is true for a "DIP24" footprint.
            string str = obj as string;
            if (str != null)
            {
                return Equals(new LogicFootPrint(str));
            }
            return Equals(obj as LogicFootPrint);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Uses the same case-insensitive comparison as Equals, so "DIP24" and "dip24" produce
            // the same hash.
            hashCode.Add(Designator, StringComparer.InvariantCultureIgnoreCase);
            return hashCode.ToHashCode();
        }

        public bool Equals(LogicFootPrint other)
        {
            if (other == null)
            {
                return false;
            }

            return string.Equals(Designator, other.Designator, StringComparison.InvariantCultureIgnoreCase);
        }

        public LogicFootPrint Clone()
        {
            return new LogicFootPrint(Designator);
        }
    }
}
