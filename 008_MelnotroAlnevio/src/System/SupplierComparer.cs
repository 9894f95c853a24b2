/*
 * Treats two suppliers as equal exactly when their SupName strings match, so hashing collections
 * group them by name.
 */
using System.Collections.Generic;

using Melnotro.Alnevio.Dto;

namespace Melnotro.Alnevio.System
{
    public class SupplierComparer : IEqualityComparer<Supplier>
    {
        public bool Equals( Supplier x, Supplier y )
        {
            // A null is never equal to anything, including another null.
            if( x == null || y == null )
            {
                return false;
            }

            return x.SupName == y.SupName;
        }

        public int GetHashCode( Supplier obj )
        {
            if( obj == null )
            {
                return 0;
            }

            // Null and empty names share hash 0.
            if( string.IsNullOrEmpty( obj.SupName ) )
            {
                return 0;
            }

            return obj.SupName.GetHashCode();
        }
    }
}
