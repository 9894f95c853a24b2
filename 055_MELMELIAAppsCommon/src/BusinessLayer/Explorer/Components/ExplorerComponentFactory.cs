/*
 * Builds the explorer view object for a device. A core is first swapped for its parent device. The
 * component record from the net-classes controller then gives a component type, and that type keys
 * an Autofac keyed lookup of constructor delegates. A device with no component record, or a type
 * with no registered delegate, falls back to the Unknown entry.
 */
using System;
using Autofac;
using Autofac.Features.Indexed;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    [Lifetime(Lifetime.SingleInstance)]
    internal class ExplorerComponentFactory : IExplorerComponentFactory
    {
        private readonly INetClassesController m_netClasses;

        private readonly IIndex<NCCompType, Func<DeviceDescriptor, IExplorerComponent>>
            m_index;

        public ExplorerComponentFactory(INetClassesController netClasses,
                                        IIndex<NCCompType, Func<DeviceDescriptor,
                                                       IExplorerComponent>> index)
        {
            m_netClasses = netClasses;
            m_index = index;
        }

        public IExplorerComponent CreateComponent(DeviceDescriptor device)
        {
            // if a Core, use its parent Device
            if (device.IsMcdCore) device = device.IgnoreCore();

            NCComponent comp = m_netClasses.GetNCComponent(device);
            // A null component record becomes Unknown, which sends the lookup below straight to
            // the fallback delegate.
            NCCompType type = comp?.ComponentType ?? NCCompType.Unknown;

            return m_index.TryGetValue(type, out Func<DeviceDescriptor, IExplorerComponent> 
                component) ? component(device) : m_index[NCCompType.Unknown](device);
        }
    }
}
