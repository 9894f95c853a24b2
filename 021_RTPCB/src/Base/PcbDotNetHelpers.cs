/*
 * Fetches a helper factory interface from an unmanaged library export the first time Factory is
 * read, then hands back that same instance on every later read.
 */
using System;
using System.Runtime.InteropServices;
using PcbDotNetHelperFactory;

namespace Base
{
    public static class PcbDotNetHelpers
    {
        #region Exports

        internal class PcbExports
        {
            private const string PcbName = "AdvPCB.dll";

            [DllImport(PcbName, EntryPoint = "GetPcbDotNetHelperFactory")]
            public static extern void GetPcbDotNetHelperFactory([MarshalAs(UnmanagedType.Interface)] out IPcbDotNetHelperFactory factory);
        }

        #endregion
        #region Thunks

        private static IPcbDotNetHelperFactory GetFactory()
        {
          IPcbDotNetHelperFactory result;
          PcbExports.GetPcbDotNetHelperFactory(out result);
          return result;
        }
        
        /// <summary>
        /// Lazy's default thread-safe mode runs GetFactory at most once, even if several threads
        /// read Factory at the same time. If GetFactory throws, Lazy caches the exception and
        /// rethrows it on later reads.
        /// </summary>
        private static readonly Lazy<IPcbDotNetHelperFactory> LazyFactory = new Lazy<IPcbDotNetHelperFactory>(GetFactory);

        public static IPcbDotNetHelperFactory Factory 
        {
          get { return LazyFactory.Value; }
        }
        #endregion

    }
}
