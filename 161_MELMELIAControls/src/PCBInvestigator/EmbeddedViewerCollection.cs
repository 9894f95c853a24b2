using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.IntegratedTools.Runtime.Common;

namespace MELMELIA.Controls.PCBInvestigator
{
    /// <summary>
    /// This class embeds current viewers in a temporart direactory
    /// </summary>
    public class EmbeddedViewerCollection : IDisposable
    {
        /// <summary>
        /// Each instance owns its own temporary folder.
        /// </summary>
        private readonly TempDir m_dir = new TempDir();
        private bool m_isDisposed;

        /// <summary>
        /// List of embedded viewers
        /// </summary>
        public IEnumerable<PackFileEntry> Viewers { get; private set; }
        /// <summary>
        /// List of generated errors
        /// </summary>
        public IEnumerable<string> Errors { get; private set; }

        /// <summary>
        /// Creates viewers in a temporary direactory
        /// </summary>
        public EmbeddedViewerCollection( Project project, CancellationToken ct )
        {
            using ( LayoutViewerControllerCollection viewersCollection = new LayoutViewerControllerCollection( project ) )
            {
                // The files written to the temporary folder outlive the controller collection and
                // stay until this object is disposed.
                Errors = viewersCollection.CreateEmbeddedViewers( m_dir.Path, ct, out IEnumerable<PackFileEntry> viewers );
                Viewers = viewers;
            }
        }

        /// <summary>
        /// Gets the total size of the embedded viewers
        /// </summary>
        public long GetTotalSize()
        {
            try
            {
                long size = 0;
                // A total is reported only when generation produced no errors, so partial output
                // from a failed run always counts as 0.
                if ( Viewers != null && !Errors.Any() )
                {
                    foreach ( PackFileEntry file in Viewers )
                        Utils.WrapIoExceptions( () => size += new FileInfo( file.PathOnDisk ).Length );
                }

                return size;
            }
            catch ( IOException )
            {   //swallow
                // Any IO failure reports 0 rather than a partial sum.
                return 0;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Perform application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose( bool disposing )
        {
            if ( !m_isDisposed )
            {
                // The temporary folder is deleted only on the disposing path.
                if ( disposing )
                    m_dir.Dispose();
            }

            // Set unconditionally so that repeated Dispose calls do nothing.
            m_isDisposed = true;
        }
        #endregion
    }
}
