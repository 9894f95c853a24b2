/*
 * Decides which explorer net item to build for a net and creates it through the injected per-type
 * factories, with one instance per project scope. A coupled net takes precedence over super-net
 * membership, and any other net becomes a plain ExplorerNet.
 */
using MELMELIA.Common;
using MELMELIA.AppsCommon.QueryProject;

using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
  [Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.ProjectScope)]
  internal class ExplorerNetFactory : IExplorerNetFactory
  {
    private readonly ExplorerNet.Factory m_netFactory;
    private readonly ExplorerCoupledNet.Factory m_coupledNetFactory;
    private readonly ExplorerSuperNet.Factory m_superNetFactory;
    private readonly IQueryNetController m_queryNet;
    private readonly IQueryPinController m_queryPin;

    public ExplorerNetFactory(ExplorerNet.Factory netFactory, ExplorerCoupledNet.Factory coupledNetFactory, ExplorerSuperNet.Factory superNetFactory,
      IQueryPinController queryPin, IQueryNetController queryNet)
    {
      m_netFactory = netFactory;
      m_coupledNetFactory = coupledNetFactory;
      m_superNetFactory = superNetFactory;
      m_queryPin = queryPin;
      m_queryNet = queryNet;
    }

    public ExplorerNetBase CreateNet(NetDescriptor desc, bool canCreateSuperNet, bool canCreateCoupled)
    {
      // Coupled is checked first, so a net that is both coupled and part of a super net becomes a
      // coupled item when both flags are true.
      if (canCreateCoupled && m_queryNet.IsCoupledNet(desc))
      {
        return m_coupledNetFactory(desc);
      }

      if (canCreateSuperNet && m_queryNet.IsPartOfSuperNet(desc))
      {
        return m_superNetFactory(desc);
      }

      return m_netFactory(desc);
    }

    public ExplorerNetBase CreateNet(LinkedNetDescriptor desc)
    {
      // Uses the first member net that is not on a multicore device; First throws
      // InvalidOperationException if every member is on one.
      var net = desc.MemberNets.First(m => !m_queryNet.IsOnMulticoreDevice(m));
      return CreateNet(net, true, true);
    }

    public ExplorerNet CreateNetFromPin(ExplorerPin pin)
    {
      // Skips the coupled and super-net checks and builds a plain ExplorerNet for the pin's net.
      var net = m_queryPin.GetNet(pin.Descriptor);
      return m_netFactory(net);
    }
  }
}
