/*
 * Holds a list view's sort key, a primary column and direction plus an optional secondary column
 * (negative means none), and maps it to XML elements. SortColumn returns a new instance: picking
 * the primary column again flips its direction, while picking another makes it primary ascending
 * and moves the old primary to secondary.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MELMELIA.Common
{
	[Serializable]
	[XmlRoot("ListViewSorter")]
	public class ListViewSortOrder : IEquatable<ListViewSortOrder>
	{
		[XmlElement("Column")]
		public int Column1 { get; set; }

		[XmlElement("Ascend")]
		[DefaultValue(true)]
		public bool Ascending1 { get; set; }

		[DefaultValue(-1)]
		[XmlElement("Column2")]
		public int Column2 { get; set; }

		[XmlElement("Ascend2")]
		[DefaultValue(true)]
		public bool Ascending2 { get; set; }

		/// <summary>
		/// Column 0 ascending with no secondary, matching the DefaultValue attributes on the other
		/// three properties.
		/// </summary>
		public ListViewSortOrder()
			: this(0, true, -1, true)
		{
		}

		public ListViewSortOrder(int column1, bool ascending1 = true, int column2 = -1, bool ascending2 = true)
		{
			// Only the primary column is checked; any negative Column2 counts as no secondary in
			// ToString.
			if (column1 < 0)
				throw new ArgumentOutOfRangeException("column1");

			Column1 = column1;
			Ascending1 = ascending1;
			Column2 = column2;
			Ascending2 = ascending2;
		}

		public ListViewSortOrder SortColumn( int newColumn )
		{
			// From 2 ascending, picking 5 gives 5 ascending then 2 ascending; picking 2 gives 2
			// descending.
			if (Column1 == newColumn)
				return new ListViewSortOrder(Column1, !Ascending1, Column2, Ascending2);
			else
				return new ListViewSortOrder(newColumn, true, Column1, Ascending1);
		}

		public override string ToString()
		{
			if (Column2 < 0)
				return string.Format("{0} {1}", Column1, AscendingString(Ascending1));
			else
				return string.Format("{0} {1} then {2} {3}", Column1, AscendingString(Ascending1), Column2, AscendingString(Ascending2));
		}

		static string AscendingString(bool value)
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
				return false;

			return (Column1 == other.Column1) &&
				(Ascending1 == other.Ascending1) &&
				(Column2 == other.Column2) &&
				(Ascending2 == other.Ascending2);
		}

		public override int GetHashCode()
		{
			// XOR of all four field hashes, so equal instances hash alike.
			return Column1.GetHashCode() ^ Ascending1.GetHashCode() ^ Column2.GetHashCode() ^ Ascending2.GetHashCode();
		}
	}
}
