/*
 * Describes a primary sort column and an optional secondary one, each with a direction; a negative
 * Column2 means there is no secondary. The public setters and XML attributes let XmlSerializer
 * save it under a ListViewSorter root. Equality compares all four fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MELMELIA.Controls
{
    [Serializable]
    [XmlRoot(nameof(ListViewSorter))]
    public class ListViewSortOrder : IEquatable<ListViewSortOrder>
    {
        /// <summary>
        /// XML element names differ from the property names. DefaultValue lets XmlSerializer omit a
        /// value equal to its default.
        /// </summary>
        [XmlElement("Column")]
        public int Column1 { get; set; }

        [XmlElement("Ascend")]
        [DefaultValue(true)]
        public bool Ascending1 { get; set; }

        [XmlElement("Column2")]
        [DefaultValue(-1)]
        public int Column2 { get; set; }

        [XmlElement("Ascend2")]
        [DefaultValue(true)]
        public bool Ascending2 { get; set; }

        public ListViewSortOrder() : this(0, true, -1, true)
        {
        }

        /// <summary>
        /// Only column1 is validated; column2 may be any value, and ToString and ListViewSorter
        /// treat negative values as no secondary column.
        /// </summary>
        public ListViewSortOrder(int column1, bool ascending1 = true, int column2 = -1, bool ascending2 = true)
        {
            if (column1 < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(column1));
            }

            Column1 = column1;
            Ascending1 = ascending1;
            Column2 = column2;
            Ascending2 = ascending2;
        }

        /// <summary>
        /// Returns a new order rather than changing this one. From (2 ascending, none), choosing 2
        /// gives (2 descending, none). Choosing 5 then gives (5 ascending, 2 descending), and the
        /// old secondary column is dropped.
        /// </summary>
        public ListViewSortOrder SortColumn(int newColumn)
        {
            if (Column1 == newColumn)
            {
                // Only change the ordering.
                return new ListViewSortOrder(Column1, !Ascending1, Column2, Ascending2);
            }
            return new ListViewSortOrder(newColumn, true, Column1, Ascending1); // most recently chosen with ascending order
        }

        public override string ToString()
        {
            if (Column2 < 0)
            {
                return $"{Column1} {AscendingString(Ascending1)}";
            }
            return $"{Column1} {AscendingString(Ascending1)} then {Column2} {AscendingString(Ascending2)}";
        }

        private static string AscendingString(bool value)
        {
            return value ? "Ascending" : "Descending";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ListViewSortOrder);
        }

        public bool Equals(ListViewSortOrder other)
        {
            if (other == null)
            {
                return false;
            }

            return Column1 == other.Column1
                && Ascending1 == other.Ascending1
                && Column2 == other.Column2
                && Ascending2 == other.Ascending2;
        }

        /// <summary>
        /// XOR of the four field hashes, so equal orders always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Column1.GetHashCode() ^ Ascending1.GetHashCode() ^ Column2.GetHashCode() ^ Ascending2.GetHashCode();
        }
    }
}
