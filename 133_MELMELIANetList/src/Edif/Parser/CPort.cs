using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Base class for ports.
  /// </summary>
  abstract class CPort
  {
    protected CPort( CNameDef name )
    {
      Name = name;
    }

    /// <summary>
    ///   The name of the port, together with the original EdifName.
    /// </summary>
    public CNameDef Name { get; protected set; }

    /// <summary>
    /// Keeps the Edif name for lookup and replaces only the display name with the designator.
    /// </summary>
    public virtual void SetDesignator( string designator )
    {
      Name = new CNameDef( Name.EdifName, designator );
    }

    public abstract void Instantiate( WPortBundle parent );

    public abstract void AddNamePrefix( string prefix );

    public abstract void Print( TraceWriter writer );
  }

  /// <summary>
  ///   A port with one or two dimensions. This is normally specified with an
  ///   EDIF array element.
  /// </summary>
  class CPortArray : CPort
  {
    private CArrayDef m_name;

    public int Width => m_name.Width;
    public int Width2 => m_name.Width2;

    public CPortArray( CArrayDef name ) : base( name )
    {
      m_name = name;
    }

    /// <summary>
    /// Both Name and the typed m_name must be replaced together, otherwise Width and Width2 would
    /// read a stale definition.
    /// </summary>
    public override void SetDesignator( string designator )
    {
      Name = m_name = new CArrayDef( m_name.EdifName, designator, m_name.Width, m_name.Width2 );
    }

    /// <summary>
    /// Changes the shared CNameDef in place, so every holder of this name object sees the prefix.
    /// </summary>
    public override void AddNamePrefix( string prefix )
    {
      Name.AddPrefix( prefix );
    }

    public override void Instantiate( WPortBundle parent )
    {
      parent.AddChild( new WPortArray( this ) );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Port: {Name}" );
    }

    public override string ToString()
    {
      return m_name.ToString();
    }
  }
}
