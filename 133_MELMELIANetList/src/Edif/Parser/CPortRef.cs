using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Base class for items in a net (list of items connected together).
  /// </summary>
  abstract class CPortRef
  {
    protected CPortRef()
    {
    }

    /// <summary>
    /// Chains a reference into nested bundles: each link names the element inside the previous one.
    /// </summary>
    public CPortRef Next { get; set; }

    public abstract WPortRef Resolve( WCell contextCell, WPortBundle parent, int index1 = -1, int index2 = -1 );

    public abstract void Print( TraceWriter writer );

    public abstract void SubPrint( TraceWriter writer );
  }
}
