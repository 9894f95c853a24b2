using System.Collections.Generic;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   A collection of ports which has been grouped together using an EDIF
  ///   joined statement or which has multiple dimensions.
  /// </summary>
  class CPortBundle : CPort
  {
    public List<CPort> Ports { get; }

    public CPortBundle( CNameDef name, List<CPort> ports )
      : base( name )
    {
      Ports = ports;
    }

    /// <summary>
    /// Child ports are not added here; the WPortBundle built from this bundle receives the
    /// CPortBundle itself.
    /// </summary>
    public override void Instantiate( WPortBundle parent )
    {
      parent.AddChild( new WPortBundle( this ) );
    }

    /// <summary>
    /// Only the bundle's own name is prefixed; member ports keep their names.
    /// </summary>
    public override void AddNamePrefix( string prefix )
    {
      Name.AddPrefix( prefix );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"PortBundle: {Name}" );
      using( writer.IncreaseIndent() )
        foreach( var port in Ports )
          port.Print( writer );
    }
  }
}
