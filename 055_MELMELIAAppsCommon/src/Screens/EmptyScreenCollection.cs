/*
 * A screen collection containing no screen types, using this assembly's resource manager.
 */
using MELMELIA.AppsCommon.Properties;

namespace MELMELIA.AppsCommon.Screens
{
    public class EmptyScreenCollection : ScreenCollection
    {
        public EmptyScreenCollection() : base(Enumerable.Empty<Type>(), Resources.ResourceManager)
        {
        }
    }
}
