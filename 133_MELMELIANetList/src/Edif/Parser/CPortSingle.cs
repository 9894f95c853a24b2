/*
 * A port with one element. Prefixing edits its name in place, and Instantiate adds a WPortSingle
 * wrapping this port to the parent bundle.
 */
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   A port with only one element.
  /// </summary>
  class CPortSingle : CPort
  {
    public CPortSingle( CNameDef name )
      : base( name )
    {
    }

    public override void AddNamePrefix( string prefix )
    {
      Name.AddPrefix( prefix );
    }

    public override void Instantiate( WPortBundle parent )
    {
      parent.AddChild( new WPortSingle( this ) );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Port: {Name}" );
    }
  }
}
