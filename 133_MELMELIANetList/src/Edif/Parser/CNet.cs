using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Base class for nets.
  /// </summary>
  abstract class CNet
  {
    /// <summary>
    ///   The net's name, together with the original EdifName.
    /// </summary>
    public CNameDef Name { get; }

    protected CNet( CNameDef name )
    {
      Name = name;
    }

    public abstract IEnumerable<WNet> Instantiate( WCell contextCell );

    public abstract void Print( TraceWriter writer );
  }

  /// <summary>
  ///   Nets which are grouped together with the Edif joined statement, or as
  ///   members of an array.
  /// </summary>
  class CNetBundle : CNet
  {
    public List<CNet> Nets { get; }

    public CNetBundle( CNameDef name, List<CNet> nets ) : base( name )
    {
      Nets = nets;
    }

    /// <summary>
    /// Bundles flatten recursively; the resulting nets come out in member order with no grouping of
    /// their own.
    /// </summary>
    public override IEnumerable<WNet> Instantiate( WCell contextCell )
    {
      return Nets.SelectMany( net => net.Instantiate( contextCell ) );
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"NetBundle: {Name}" );
      using( writer.IncreaseIndent() )
        foreach( var net in Nets )
          net.Print( writer );
    }
  }

  /// <summary>
  ///   A single element net.  This holds a list of CPortRef items, each of which
  ///   may refer to a subelement of a port.
  /// </summary>
  class CNetSingle : CNet
  {
    public class PortRefCollection : IReadOnlyList<CPortRef>
    {
      private readonly List<CPortRef> m_ports = new List<CPortRef>();
      private readonly string m_netName;

      public PortRefCollection( string netName, IEnumerable<CPortRef> ports )
      {
        m_netName = netName;
        m_ports.AddRange( ports );
      }

      /// <summary>
      /// Throws a FlattenException naming the net instead of the list's own exception, so the error
      /// points to the netlist. Negative indexes are not checked here.
      /// </summary>
      public CPortRef this[ int index ]
      {
        get
        {
          if( index >= m_ports.Count )
            throw new FlattenException( $"Port index {index} not found in net '{m_netName}'." );
          return m_ports[ index ];
        }
      }

      public int Count => m_ports.Count;

      public IEnumerator<CPortRef> GetEnumerator()
      {
        return m_ports.GetEnumerator();
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }
    }

    /// <summary>
    ///   The ports using this net on either end.
    /// </summary>
    public PortRefCollection Ports { get; }

    public CNetSingle( CNameDef name, IEnumerable<CPortRef> ports ) : base( name )
    {
      Ports = new PortRefCollection( name.EdifName, ports );
    }

    /// <summary>
    /// One WNet is made per array element, row-major: for Width 2, Width2 3 the order is
    /// (0,0),(0,1),(0,2),(1,0)... A Width2 of 1 or less is treated as one-dimensional.
    /// </summary>
    public override IEnumerable<WNet> Instantiate( WCell contextCell )
    {
      if( this.Name is CArrayDef arrayDef )
      {
        if( arrayDef.Width2 > 1 )
        {
          for( int index = 0; index < arrayDef.Width; index++ )
          {
            for( int index2 = 0; index2 < arrayDef.Width2; index2++ )
              yield return new WNet( contextCell, this, index, index2 );
          }
        }
        else
        {
          for( int index = 0; index < arrayDef.Width; index++ )
            yield return new WNet( contextCell, this, index );
        }
      }
      else
      {
        yield return new WNet( contextCell, this );
      }
    }

    public override void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Net: {Name}" );
      using( writer.IncreaseIndent() )
      {
        writer.WriteLine( "Ports:" );
        using( writer.IncreaseIndent() )
          foreach( var port in Ports )
            port.Print( writer );
      }
    }

    public override string ToString()
    {
      return Name.ToString();
    }
  }
}
