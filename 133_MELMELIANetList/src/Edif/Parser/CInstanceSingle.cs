/*
 * Turns a parsed cell instance into flattened WCell objects. The referenced view is resolved to a
 * new WCell. When the instance name is an array definition, one clone is made per element, renamed
 * with its indices and bound to the instance's port list; otherwise the resolved cell itself is
 * used. Nothing is yielded when Resolve returns null for a missing cell. Results are yielded
 * lazily, so nothing is resolved until the sequence is enumerated.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   An use of a cell within another.  In the Edif output, this is an
  ///   MELMELIA:Instance entry, this contains a list of the port instances.
  /// </summary>
  class CInstanceSingle : CInstance
  {
    private readonly ParserState m_parserState;

    public CViewRef ViewRef { get; }

    public CInstanceSingle( CViewRef viewRef, ParserState parserState )
    {
      ViewRef = viewRef;
      m_parserState = parserState;
    }

    public override IEnumerable<WCell> Instantiate( CLib contextLib )
    {
      var baseCell = ViewRef.Resolve( m_parserState, contextLib );
      if( baseCell == null )
        yield break;
      if( this.Name is CArrayDef arrayDef )
      {
        for( int index = 0; index < arrayDef.Width; index++ )
        {
          // A Width2 above 1 means two dimensions: Width 2 and Width2 3 give six clones, indexed
          // (0,0) through (1,2). A Width2 of 0 or 1 gives one clone per first index.
          if( arrayDef.Width2 > 1 )
          {
            for( int index2 = 0; index2 < arrayDef.Width2; index2++ )
            {
              var c = baseCell.Clone();
              c.Rename( this.Name.DisplayName, this.Name.EdifName, index, index2 );
              c.Instantiate( this.Ports );
              yield return c;
            }
          }
          else
          {
            var c = baseCell.Clone();
            c.Rename( this.Name.DisplayName, this.Name.EdifName, index );
            c.Instantiate( this.Ports );
            yield return c;
          }
        }
      }
      else
      {
        // Only in the non-array case is the resolved cell renamed directly rather than cloned.
        baseCell.Rename( this.Name.DisplayName, this.Name.EdifName );
        baseCell.Instantiate( this.Ports );
        yield return baseCell;
      }
    }

    public override void Print( TraceWriter writer )
    {
      base.Print( writer );
      using( writer.IncreaseIndent() )
        ViewRef.Print( writer );
    }

    public override string ToString()
    {
      return Name.ToString();
    }
  }
}
