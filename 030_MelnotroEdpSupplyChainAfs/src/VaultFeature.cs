namespace Melnotro.Edp.SupplyChain.Afs
{
  /// <summary>Define possible vault features</summary>
  public enum VaultFeature
  {
    /// <summary>SolidWorks PCB server</summary>
    SolidWorksPcbServer,
  }
}
