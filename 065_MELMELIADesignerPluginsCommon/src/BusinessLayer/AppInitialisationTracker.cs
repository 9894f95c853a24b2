using MELMELIA.AppsCommon;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// The plug-in runs inside the design tool's process: the MELMELIA app initialisation is done
    /// when the first assistant opens and undone when the last one closes.
    /// </summary>
    public static class AppInitialisationTracker
    {
        private static readonly object s_lock = new object();
        private static int s_count;

        public static void Initialise()
        {
            lock (s_lock)
            {
                // Counted only once it has worked, so a start that failed is tried again next time.
                if (s_count == 0)
                {
                    App.Initialise();
                }
                s_count++;
            }
        }

        public static void Uninitialise()
        {
            lock (s_lock)
            {
                if (s_count == 0)
                {
                    return;
                }

                if (--s_count == 0)
                {
                    App.Uninitialise();
                }
            }
        }
    }
}
