/*
 * Resolves a reference to one element of an array port. The named port is looked up in the parent
 * bundle, the element at the reference's own indices is taken, and it is tied to an instance of
 * the context cell.
 */
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Used to reference a port member within an array or bundle.
  /// </summary>
  class CPortArrayRef : CPortRef
  {
    public CPortArrayRef( CArrayRef portName )
    {
      PortName = portName;
    }

    public CArrayRef PortName { get; }

    public override WPortRef Resolve( WCell contextCell, WPortBundle parent, int index1 = -1, int index2 = -1 )
    {
      // The element indices come from the reference itself, so any index passed in by the caller
      // would select inside an element and is rejected.
      if( index1 >= 0 || index2 >= 0 )
        throw new FlattenException( "Attempt to resolve a child port of a member of an array." );

      var instance = new WInstance( contextCell );
      // The instance holds only the context cell; CPortInstanceRef replaces it when this reference
      // sits below cell instances.
      var port = parent.GetElement( PortName.Name );
      return new WPortRef( port.GetElement(
        PortName.Index1,
        PortName.Index2 == -1 ? -1 : PortName.Index2 ), instance );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Ref to port {PortName}" );
      if( Next != null )
        using( writer.IncreaseIndent() )
          Next.SubPrint( writer );
    }

    public override void SubPrint( TraceWriter writer )
    {
      writer.WriteLine( $"in bundle {PortName}" );
    }
  }
}
