using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	public static class LinkableItemBaseExtensions
	{
		/// <summary>
		/// Join a number of LinkableItemBase links to form a FormattableString for rendering.
		/// </summary>
		/// <param name="items">The items to join.</param>
		/// <param name="separator">An optional separator to add between the items.</param>
		public static FormattableString FormatList( this IEnumerable<LinkableItemBase> items, string separator = ", " )
		{
			Guard.AgainstNull( separator, nameof( separator ) );
			var itemArray = items.ToArray();

			if( itemArray.Length == 0 )
			{
				// An empty list yields an empty string with no separator.
				return $"";
			}

			var sb = new StringBuilder( );
			int i;
			for( i = 0; i < itemArray.Length; ++i )
			{
				if( i > 0 )
				{
					sb.Append( separator );
				}

				// Builds "{0}, {1}, {2}" for three items, keeping each item as an argument so
				// links stay separate.
				sb.Append( '{' ).Append( i ).Append( '}' );
			}

			var format = sb.ToString();

			return System.Runtime.CompilerServices.FormattableStringFactory.Create( format, itemArray );
		}
	}
}
