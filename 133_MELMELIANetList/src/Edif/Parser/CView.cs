using System.Collections.Generic;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   A description of the logic used in a cell.  One cell may have multiple
  ///   views if it exists at different levels of detail, or with different
  ///   technologies.
  /// </summary>
  class CView
  {
    public CView( List<CPort> ports )
    {
      Ports = ports;
    }

    /// <summary>
    ///   The cell which owns this view.
    /// </summary>
    public CCell Cell { get; set; }

    /// <summary>
    ///   The cell's ports.
    /// </summary>
    public List<CPort> Ports { get; }

    /// <summary>
    ///   The definition of this view.
    /// </summary>
    public CContents Contents { get; set; }

    /// <summary>
    ///   Name of the view.
    /// </summary>
    public CNameDef Name { get; set; }

    public void Print( TraceWriter writer )
    {
      writer.WriteLine( "Ports:" );
      using( writer.IncreaseIndent() )
        foreach( var port in Ports )
          port.Print( writer );
      // Contents may be null, for example in a view that only declares ports.
      Contents?.Print( writer );
    }
  }
}
