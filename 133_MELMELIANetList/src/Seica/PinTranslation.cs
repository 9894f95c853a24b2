using System.Collections.Generic;

namespace MELMELIA.NetList.Seica;

/// <summary>
///     Translation of jig component/pin names to board component/pin names.
/// </summary>
internal class PinTranslation : Dictionary<(string Component, string Pin), (string Component, string Pin)>
{
}
