namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   Instantiation of a port in a cell.  When a cell is used in a design, this
  ///   holds the name of the port and the designator.
  /// </summary>
  class CPortInstance
  {
    public CPortInstance( CNameRef name )
    {
      PortName = name;
    }

    /// <summary>
    ///   The name of the port as it will be in the circuit.
    /// </summary>
    public string Designator { get; set; }

    /// <summary>
    ///   The name of the port as used within the specific cell.
    /// </summary>
    public CNameRef PortName { get; }

    public void Print( TraceWriter writer )
    {
      writer.WriteLine( $"PortInstance {PortName}->{Designator}" );
    }

    public override string ToString()
    {
      return PortName.ToString();
    }
  }
}
