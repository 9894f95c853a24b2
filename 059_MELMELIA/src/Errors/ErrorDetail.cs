/*
 * Holds one detail line of an error: a location, a description and a suppressed flag. FullMessage
 * puts the location in front only when it has a file name. Equality compares all three fields, the
 * hash uses location and description, and sorting uses the description alone.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Details about an error message (distinct from context information).
	/// </summary>
	public class ErrorDetail : IComparable, IEquatable<ErrorDetail>
	{
		/// <summary>
		/// The file being checked.
		/// </summary>
		public FileLocation Location { get; }

		public string Description { get; }
		public bool Suppressed { get; }

		public string FullMessage
		{
			get
			{
				if( Location.FileName != null )
				{
					return Location + ": " + Description;
				}

				return Description;
			}
		}

		public ErrorDetail( FileLocation location, string description, bool suppressed )
		{
			Location = location;
			Description = description;
			Suppressed = suppressed;
		}

		/// <summary>
		/// Suppressed stays false here.
		/// </summary>
		public ErrorDetail( FileLocation location, string description )
		{
			Location = location;
			Description = description;
		}

		/// <summary>
		/// Location keeps its default value, so FullMessage returns the bare description whenever
		/// that default has no file name.
		/// </summary>
		public ErrorDetail( string description )
		{
			Description = description;
		}

		/// <inheritdoc />
		public override bool Equals( object obj )
		{
			return Equals( obj as ErrorDetail );
		}

		/// <inheritdoc />
		public bool Equals( ErrorDetail other )
		{
			if( other is null )
			{
				return false;
			}

			if( Description != other.Description )
			{
				return false;
			}

			if( !Location.Equals( other.Location ) )
			{
				return false;
			}

			if( Suppressed != other.Suppressed )
			{
				return false;
			}

			return true;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Suppressed is left out of the hash, but equal details still hash alike because
			// equality also needs equal location and description.
			return HashCode.Combine( Location, Description );
		}

		/// <inheritdoc />
		public int CompareTo( object obj )
		{
			if( obj is ErrorDetail detail )
			{
				// Sorting ignores Location and Suppressed, so two unequal details can compare as
				// 0.
				return Description.CompareTo( detail.Description );
			}

			// A null obj also reaches this throw.
			throw new ArgumentException( "object is not a WarningDetail" );
		}
	}
}
