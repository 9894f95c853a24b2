/*
 * A keyed project setting that serialises to XML and can have updating enabled or disabled.
 */
using System.Xml.Linq;

using MELMELIA.Collections;

namespace MELMELIA.Controls
{
    public interface IProjectSetting : IHasKey
    {
        XElement SerialiseSettings();

        void CanUpdateSettings(bool canUpdate);
    }
}
