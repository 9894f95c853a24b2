/*
 * Holds one category record that can be filled from a hierarchy DataRow and compared by value. The
 * DataRow constructor copies seven columns into the properties, and Equals and GetHashCode use
 * those same seven properties, so two instances built from identical rows are equal and hash
 * alike.
 */
using System;
using System.Data;

namespace MELMELIA.BsdlLibrary.Controllers
{
	class Category
	{
		public const Int64 DefaultId = 2;
		public Int64 Id { get; set; }
		public String Name { get; set; }
		public Int32? HierarchyLevel { get; set; }
		public Int32? HierarchyPosition { get; set; }
		public Int64? Parent { get; set; }
		public String URL { get; set; }
		public String Comments { get; set; }

		public Category()
		{

		}

		/// <summary>
		/// Each column is cast directly, so a DBNull or differently typed value throws
		/// InvalidCastException, even for the nullable properties.
		/// </summary>
		public Category(DataRow hierarchyDataRow)
		{
			this.Id = (Int64)hierarchyDataRow["HierarchyID"];
			this.Comments = (String)hierarchyDataRow["Comments"];
			this.HierarchyLevel = (Int32)hierarchyDataRow["HierarchyLevel"];
			this.HierarchyPosition = (Int32)hierarchyDataRow["HierarchyPosition"];
			this.Name = (String)hierarchyDataRow["Name"];
			this.Parent = (Int64)hierarchyDataRow["Parent"];
			this.URL = (String)hierarchyDataRow["URL"];
		}

		public override bool Equals(object obj)
		{
			// A null or non-Category argument becomes null through the as cast, so the typed
			// overload returns false.
			return this.Equals(obj as Category);
		}

		public bool Equals(Category other)
		{
			// If parameter is null, return false.
			if (Object.ReferenceEquals(other, null))
			{
				return false;
			}

			// Optimization for a common success case.
			if (Object.ReferenceEquals(this, other))
			{
				return true;
			}

			if (this.Id != other.Id)
			{
				return false;
			}

			// String == compares ordinally and case-sensitively; two nulls count as equal.
			if (this.Comments != other.Comments)
			{
				return false;
			}

			if (this.HierarchyLevel != other.HierarchyLevel)
			{
				return false;
			}

			if (this.HierarchyPosition != other.HierarchyPosition)
			{
				return false;
			}

			if (this.Name != other.Name)
			{
				return false;
			}

			if (this.Parent != other.Parent)
			{
				return false;
			}

			if (this.URL != other.URL)
			{
				return false;
			}

			// Return true if the fields match.
			return true;
		}

		public override int GetHashCode()
		{
			// Changing a property after the object is stored in a hash-based collection changes
			// its hash.
			return HashCode.Combine(this.Id, this.Comments, this.HierarchyLevel, this.HierarchyPosition, this.Name, this.Parent, this.URL);
		}
	}
}
