/*
 * A mutable value struct pairing an optional Guid id with a display name.
 */
using System;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    public struct ConductiveLayerItem
    {
        public Guid? Id { get; set; }
        public string DisplayName { get; set; }
    }

}
