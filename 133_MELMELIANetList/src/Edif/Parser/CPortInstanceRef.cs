/*
 * Resolves a port reference that passes through cell instances. The instance reference is resolved
 * into a WInstance chain headed by the context cell. The chain is walked to its last link, Next is
 * resolved against that cell's ports, and the result's Instance is then set to the whole chain.
 */
using System;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Used to reference a port on a cell instance.
  /// </summary>
  class CPortInstanceRef : CPortRef
  {
    public CPortInstanceRef( CInstanceRef instance, Boolean ignoreMissingCells )
    {
      Instance = instance;
      m_ignoreMissingCells = ignoreMissingCells;
    }

    private readonly Boolean m_ignoreMissingCells;

    public CInstanceRef Instance { get; }

    public override WPortRef Resolve( WCell contextCell, WPortBundle parent, int index1 = -1, int index2 = -1 )
    {
      var thisCell = ResolveCell( contextCell );
      // With missing cells ignored, the instance may not resolve, and callers then receive null
      // instead of a port.
      if( thisCell == null )
        return null;

      var lastInstance = thisCell;
      while( lastInstance.Next != null )
        lastInstance = lastInstance.Next;
      // Next is used without a check, so this reference needs a following port reference.
      var r= Next.Resolve( lastInstance.Cell, lastInstance.Cell.Ports, index1, index2 );
      r.Instance = thisCell;
      return r;
    }

    public override void Print( TraceWriter writer )
    {
      // The port is printed first, with the instance path indented beneath it.
      Next.Print( writer );
      using( writer.IncreaseIndent() )
        Instance.Print( writer );
    }

    public override void SubPrint( TraceWriter writer )
    {
      throw new FlattenException( "Attempt to print a port list within a bundle." );
    }

    private WInstance ResolveCell( WCell contextCell )
    {
      var i = Instance.Resolve( m_ignoreMissingCells, contextCell );
      return i == null ? null : new WInstance( contextCell ) { Next = i };
    }
  }
}
