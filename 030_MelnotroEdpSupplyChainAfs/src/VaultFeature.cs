namespace Melnotro.Edp.SupplyChain.Afs
{
  /// <summary>Define possible vault features</summary>
  public enum VaultFeature
  {
    /// <summary>SolidWorks PCB server</summary>
    SolidWorksPcbServer,

    /// <summary>The vault is itself a part provider (the supply chain adds no part catalog provider for it)</summary>
    Provider,
  }
}
