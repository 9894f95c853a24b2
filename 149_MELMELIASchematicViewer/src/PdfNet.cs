using System;
using System.Threading;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Keeps the PDF library open while any user holds it: each Initialise is paired with the
    /// disposal of what it returns. The PDF stand-in needs no library set-up of its own.
    /// </summary>
    public static class PdfNet
    {
        private static int s_users;

        public static int Users => s_users;

        public static IDisposable Initialise()
        {
            Interlocked.Increment(ref s_users);
            return new Release();
        }

        private sealed class Release : IDisposable
        {
            private int m_released;

            public void Dispose()
            {
                if (Interlocked.Exchange(ref m_released, 1) == 0)
                {
                    Interlocked.Decrement(ref s_users);
                }
            }
        }
    }
}
