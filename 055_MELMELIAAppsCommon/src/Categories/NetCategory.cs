/*
 * Net category matched through Category<NetDescriptor> and naming each net with ToString(false).
 * Clone creates a category with the same display name and passes it to CloneCore.
 */
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon.Categories
{
    public class NetCategory : Category<NetDescriptor>
    {
        public NetCategory(SerializableCategory cat) : base(cat)
        { }

        public NetCategory(string displayName) : base (displayName)
        { }

        protected override string GetElementName(NetDescriptor element)
        {
            return element.ToString(false);
        }

        public NetCategory Clone()
        {
            NetCategory newcat = new NetCategory(DisplayName);
            CloneCore(newcat);

            return newcat;
        }
    }
}
