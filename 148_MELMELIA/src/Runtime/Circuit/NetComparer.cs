/*
 * Orders runtime nets with NumStringComparer through one shared instance: simple nets by board
 * name and then net name, any RTNetBase by display name alone.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System.Collections.Generic;

    using MELMELIA.Common;

    public class NetComparer : IComparer<RTSimpleNet>, IComparer<RTNetBase>
    {
        public static NetComparer Instance { get { return m_singleton; } }

        public int Compare(RTSimpleNet x, RTSimpleNet y)
        {
            // Board name decides first; the net name is compared only when the boards tie.
            int rc = NumStringComparer.Instance.Compare(x.Board.Name, y.Board.Name);
            if (rc == 0)
            {
                rc = NumStringComparer.Instance.Compare(x.Name, y.Name);
            }
            return rc;
        }

        public int Compare(RTNetBase x, RTNetBase y)
        {
            return NumStringComparer.Instance.Compare(x.DisplayName, y.DisplayName);
        }

        private static readonly NetComparer m_singleton = new NetComparer();
    }
}
