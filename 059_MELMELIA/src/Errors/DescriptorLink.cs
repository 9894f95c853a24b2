using System;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Represents an IDescriptor object that may be displayed in a link-able form by the error viewer.
	/// </summary>
	public class DescriptorLink : LinkableItemBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="descriptor">Descriptor to act as a link.</param>
		public DescriptorLink( IDescriptor descriptor )
		{
			Descriptor = descriptor;
		}

		/// <inheritdoc/>
		public override string ToString( string? format, IFormatProvider? formatProvider )
		{
			// Formattable descriptors honour the format and provider; the rest fall back to their
			// plain ToString.
			if( Descriptor is IFormattable formattable )
			{
				return formattable.ToString( format, formatProvider );
			}

			return Descriptor.ToString()!;
		}

		/// <inheritdoc/>
		public override bool Equals( LinkableItemBase? other )
		{
			// Two links are equal only when both are DescriptorLink and their descriptors are
			// equal, keeping this consistent with GetHashCode.
			return other is DescriptorLink link && Descriptor.Equals( link.Descriptor );
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return Descriptor.GetHashCode();
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			return Descriptor.ToString()!;
		}

		/// <summary>
		/// The descriptor represented by the link.
		/// </summary>
		public IDescriptor Descriptor { get; }
	}
}
