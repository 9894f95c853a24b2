/*
 * Splits a list into consecutive sublists of chunkSize items in source order, with the last
 * sublist holding any remainder.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Alnevio.System
{
    public static class ListExtensions
    {
        public static List<List<T>> ChunkBy<T>( this List<T> source, int chunkSize )
        {
            // Example: five items with chunkSize 2 give indices 0..4, keys 0,0,1,1,2, so the
            // result is [[a,b],[c,d],[e]].
            return source
                .Select( ( x, i ) => new { Index = i, Value = x } )
                .GroupBy( x => x.Index / chunkSize )
                .Select( x => x.Select( v => v.Value ).ToList() )
                .ToList();
        }
    }
}
