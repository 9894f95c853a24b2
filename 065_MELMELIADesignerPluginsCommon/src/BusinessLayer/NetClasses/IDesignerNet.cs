/*
 * A named net with power and ground flags, line ids and the pins on it.
 */
using System.Collections.Generic;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses {
    public interface IDesignerNet {
        string Name { get; }
        bool IsPowerNet { get; }
        bool IsGroundNet { get; }
        IEnumerable<string> LineIds { get; }
        IEnumerable<IDesignerPin> Pins { get; }
    }
}
