using Autofac;
using System.IO;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// One writer is shared per session scope.
    /// </summary>
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.SessionLifetime)]
    internal class DesignerPluginNetlistWriter : INetlistWriter
    {
        /// <summary>
        /// Creates or overwrites the file at netlistPath.
        /// </summary>
        public void WriteNetlist(IIoContext ioContext, string netlistPath, NCBoard ncBoard)
        {
            // Use a stream writer so that file can continuously be appended to rather 
            // than writing the netlist up to twice to memory first.
            using (var stream = ioContext.Open(netlistPath, FileMode.Create, FileAccess.Write))
            using (var sw = new StreamWriter(stream))
            {
                var netListWriter = new XmlNetListWriter();
                // Only IOException is wrapped in DesignerPluginException, keeping its message;
                // other exceptions pass through unchanged.
                try
                {
                    netListWriter.Write(ncBoard, sw);
                }
                catch (IOException ex)
                {
                    throw new DesignerPluginException("Error writing netlist to disk: " + ex.Message);
                }
            }
        }
    }
}
