using System.Collections.Generic;

using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    class RootIoContextPathEqualityComparer : IEqualityComparer<RootIoContext>
    {
        private static RootIoContextPathEqualityComparer m_instance;
        /// <summary>
        /// Lazy creation is not locked, so two threads can each build an instance; they behave the
        /// same.
        /// </summary>
        public static RootIoContextPathEqualityComparer Instance => m_instance ?? (m_instance = new RootIoContextPathEqualityComparer());

        public bool Equals(RootIoContext x, RootIoContext y)
        {
            return PathUtils.PathsEqual(x.BaseDir, y.BaseDir);
        }

        public int GetHashCode(RootIoContext obj)
        {
            // The hash ignores case, separator style and trailing separators, so paths that
            // PathsEqual treats as equal hash alike.
            return PathUtils.GetPathHashCode(obj.BaseDir);
        }
    }
}
