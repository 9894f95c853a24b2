using System;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Represents a FileLocation to be used in an Error.
	/// </summary>
	public class FileLocationLink : LinkableItemBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="location">FileLocation to act as a link.</param>
		public FileLocationLink( FileLocation location )
		{
			Location = location;
		}

		/// <inheritdoc/>
		public override string ToString( string? format, IFormatProvider? formatProvider )
		{
			// Format and provider pass straight to the location, so its formatting rules apply.
			return Location.ToString( format, formatProvider );
		}

		/// <inheritdoc/>
		public override bool Equals( LinkableItemBase? other )
		{
			if( other is FileLocationLink fileLink )
			{
				return Location.Equals( fileLink.Location );
			}

			return false;
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return Location.GetHashCode();
		}

		public FileLocation Location { get; }
	}
}
