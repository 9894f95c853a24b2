/*
 * Holds a parsed EDIF view list as a one- or two-dimensional grid of view references. Create
 * chooses the shape: plain view refs become a CViewRefList, lists of such lists become a
 * CViewRefList2D, and a mixture raises ParseException. Both constructors write each item's grid
 * position into its Index1 and Index2, so the CViewRef objects themselves keep their coordinates.
 * IsMatchingArrayDef tests whether an array definition's widths fit the grid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   A single dimensional list of view refs.
  /// </summary>
  class CViewRefList : IViewRefList
  {
    private readonly List<CViewRef> m_items = new List<CViewRef>();

    public CViewRefList( IEnumerable<CViewRef> viewRefs )
    {
      var ind = 0;
      foreach( var vr in viewRefs )
      {
        // Positions count from zero in the order given: the third view ref gets Index1 = 2.
        vr.Index1 = ind++;
        m_items.Add( vr );
      }
    }

    public int Width => m_items.Count;
    /// <summary>
    /// -1 marks that there is no second dimension.
    /// </summary>
    public int Width2 => -1;

    public bool IsMatchingArrayDef( CArrayDef arrayDef )
    {
      // A list of 4 matches an array of width 4 whose Width2 is 1 or less.
      return arrayDef.Width == m_items.Count && arrayDef.Width2 <= 1;
    }

    public void Print( TraceWriter writer )
    {
      writer.WriteLine( "List:" );
      using( writer.IncreaseIndent() )
        foreach( var item in m_items )
          item.Print( writer );
    }

    public IEnumerator<CViewRef> GetEnumerator()
    {
      return m_items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    public static IViewRefList Create( List<object> items )
    {
      // All is true on an empty list, so an empty view list becomes an empty CViewRefList.
      if( items.All( i => i is CViewRef ) )
        return new CViewRefList( items.Cast<CViewRef>() );
      if( items.All( i => i is CViewRefList ) )
        return new CViewRefList2D( items );
      throw new ParseException( "Invalid viewList" );
    }
  }

  /// <summary>
  ///   A two dimensional list of view refs.
  /// </summary>
  class CViewRefList2D : IViewRefList
  {
    private readonly CViewRef[ , ] m_items;

    public CViewRefList2D( List<object> items )
    {
      // The first row sets the column count that every other row must match.
      var first = (CViewRefList)items[ 0 ];
      int w = items.Count;
      int w2 = first.Width;
      m_items = new CViewRef[ w, w2 ];
      var i = 0;
      foreach( CViewRefList line in items )
      {
        // Rows of lengths 3, 3 and 2 fail on the third row with "expecting 3, found 2".
        if( line.Width != w2 )
          throw new ParseException( $"Invalid viewList length: expecting {w2}, found {line.Width}" );
        var j = 0;
        foreach( var item in line )
        {
          // Index1 is the row and Index2 the column: the item in row 1, column 2 gets (1, 2).
          item.Index1 = i;
          item.Index2 = j;
          m_items[ i, j++ ] = item;
        }
        i++;
      }
    }

    public int Width => m_items.GetLength( 0 );
    public int Width2 => m_items.GetLength( 1 );

    public bool IsMatchingArrayDef( CArrayDef arrayDef )
    {
      return arrayDef.Width == m_items.GetLength( 0 ) &&
             arrayDef.Width2 == m_items.GetLength( 1 );
    }

    public void Print( TraceWriter writer )
    {
      writer.WriteLine( "List:" );
      using( writer.IncreaseIndent() )
      {
        for( var i = 0; i < m_items.GetLength( 0 ); i++ )
        {
          // Row labels count from 1, unlike the zero-based indices.
          writer.WriteLine( $"Row {i + 1}" );
          using( writer.IncreaseIndent() )
            for( var j = 0; j < m_items.GetLength( 1 ); j++ )
              m_items[ i, j ].Print( writer );
        }
      }
    }

    /// <summary>
    /// Row-major order: a 2x3 grid yields [0,0], [0,1], [0,2], then [1,0], [1,1], [1,2].
    /// </summary>
    public IEnumerator<CViewRef> GetEnumerator()
    {
      for( int i = 0; i < m_items.GetLength( 0 ); i++ )
        for( int j = 0; j < m_items.GetLength( 1 ); j++ )
          yield return m_items[ i, j ];
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }
}
