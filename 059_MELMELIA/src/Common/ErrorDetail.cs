/*
 * Describes one supplementary line under an error or warning: a description, an optional file
 * location and a flag saying whether this line is suppressed.
 */
using System;

namespace MELMELIA.Common
{
	public class ErrorDetail : IComparable
	{
		public readonly FileLocation Location;
		public readonly string Description;
		public readonly bool Suppressed;

		public string FormattedMessage
		{
			get
			{
				var thisLoc = Location;
				// This checks FileName rather than an IsEmpty test, so any location with a file
				// name gets the "location: " prefix.
				if (thisLoc.FileName != null)
				{
					return Location.ToString() + ": " + Description;
				}
				else
				{
					return Description;
				}
			}
		}

		public ErrorDetail(FileLocation location, string description, bool suppressed)
		{
			this.Location = location;
			this.Description = description;
			this.Suppressed = suppressed;
		}

		/// <summary>
		/// The two shorter constructors leave Suppressed false. The description-only one also
		/// leaves Location at its default.
		/// </summary>
		public ErrorDetail(FileLocation location, string description)
		{
			this.Location = location;
			this.Description = description;
		}

		public ErrorDetail(string description)
		{
			this.Description = description;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ErrorDetail);
		}

		public bool Equals(ErrorDetail other)
		{
			if (other == null) return false;

			if (this.Description != other.Description) return false;
			if (!this.Location.Equals(other.Location)) return false;
			if (this.Suppressed != other.Suppressed) return false;

			return true;
		}

		public override int GetHashCode()
		{
			// Suppressed is left out of the hash. That is allowed, since equal details still hash
			// alike.
			return Location.GetHashCode() ^ Description.GetHashCode();
		}

		public int CompareTo(object obj)
		{
			var other = obj as ErrorDetail;
			if (other == null)
			{
				throw new ArgumentException("object is not a WarningDetail");
			}

			// Ordering uses only the description text. Details with equal text but different
			// locations compare as 0.
			return this.Description.CompareTo(other.Description);
		}
	}
}
