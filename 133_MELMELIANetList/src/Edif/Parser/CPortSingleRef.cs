/*
 * Resolves a reference to a named port in a parent bundle. With no indices it returns the port
 * itself or, when Next is set, descends into that port as a bundle and resolves Next there. With
 * indices it returns the indexed element. Each result is tied to an instance of the context cell.
 */
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Used to reference a single element port.
  /// </summary>
  class CPortSingleRef : CPortRef
  {
    public CPortSingleRef( CNameRef name )
    {
      PortName = name;
    }

    public CNameRef PortName { get; }

    /// <summary>
    /// The copy has only the cloned name; Next stays null.
    /// </summary>
    public CPortSingleRef Clone()
    {
      return new CPortSingleRef( PortName.Clone() );
    }

    public override WPortRef Resolve( WCell contextCell, WPortBundle parent, int index1 = -1, int index2 = -1 )
    {
      var port = parent.GetElement( PortName.Name );
      if( index1 < 0 && index2 < 0 )
      {
        if( Next == null )
          return new WPortRef( port, new WInstance( contextCell ) );
        // A chained reference requires the named port to be a bundle, otherwise FlattenException
        // is raised.
        var subBundle = port as WPortBundle;
        if( subBundle == null )
          throw new FlattenException( $"Bundle expected at PortRef {PortName.Name}." );
        return Next.Resolve( contextCell, subBundle );
      }
      // When indices are given, Next is not followed.
      return new WPortRef(
        port.GetElement( index1, index2 ), new WInstance( contextCell ) );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Ref to port {PortName}" );
    }

    public override void SubPrint( TraceWriter writer )
    {
      writer.WriteLine( $"in bundle {PortName}" );
      if( Next != null )
        using( writer.IncreaseIndent() )
          Next.Print( writer );
    }
  }
}
