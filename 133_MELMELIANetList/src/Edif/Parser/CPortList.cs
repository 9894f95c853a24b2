/*
 * References a list of ports within a net. It has no port of its own, so it resolves only when a
 * caller supplies an element index that picks one entry.
 */
using System.Collections.Generic;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Used to reference a bundle of ports on a net.
  /// </summary>
  class CPortList : CPortRef
  {
    public CPortList( List<CPortRef> ports )
    {
      Ports = ports;
    }

    public List<CPortRef> Ports { get; }

    public override WPortRef Resolve( WCell contextCell, WPortBundle parent, int index1 = -1, int index2 = -1 )
    {
      if( index1 < 0 && index2 < 0 )
        throw new FlattenException( "Attempt to resolve PortList - no directly associated Port." );
      // The list is expected to sit directly on the context cell's top-level ports.
      System.Diagnostics.Trace.Assert( contextCell.Ports == parent );
      // index1 picks the entry and index2 becomes that entry's first index: (2, 0) resolves
      // Ports[2] with index1 = 0.
      return Ports[ index1 ].Resolve( contextCell, parent, index2 );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( "List of ports:" );
      using( writer.IncreaseIndent() )
        foreach( var port in Ports )
          port.Print( writer );
    }

    public override void SubPrint( TraceWriter writer )
    {
      throw new FlattenException( "Attempt to print a port list within a bundle." );
    }
  }
}
