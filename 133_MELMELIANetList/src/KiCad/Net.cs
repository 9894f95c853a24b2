using System.Collections.Generic;

namespace MELMELIA.NetList.KiCad;

/// <summary>One row of the KiCad <c>(nets …)</c> section: a named net with its connected pins.</summary>
record Net(string Name, List<PinRef> Pins);
