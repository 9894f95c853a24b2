namespace MELMELIA.Runtime
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Remoting;

    /// <summary>
    /// With no lease, remoting keeps a marshaled instance reachable until it is disconnected, so
    /// callers must call Dispose.
    /// </summary>
    public class DeterministicMarshalByRefObject : MarshalByRefObject, IDisposable
    {
        private bool m_isDisposed;

        /// <summary>
        /// Other MarshalByRefObjects that should be disposed and disconnected when this object is disposed.
        /// </summary>
        protected virtual IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
        {
            get
            {
                yield break;
            }
        }

        /// <inheritdoc />
        public sealed override object InitializeLifetimeService()
        {
            // Return null in the base InitializeLifetimeService method, so that this object lives until it is disposed.
            return null;
        }

        /// <inheritdoc />
        ~DeterministicMarshalByRefObject()
        {
            Dispose(false);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of object.
        /// Default implementation disconnects this object and its nested objects.
        /// </summary>
        /// <param name="disposing">
        /// True if explicitly called in managed code, false if called from finaliser.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_isDisposed)
            {
                // Runs for both disposing values, so the finaliser also disconnects nested
                // objects.
                this.Disconnect();
                // Set only after Disconnect succeeds, so if Disconnect throws, a later Dispose
                // tries again.
                this.m_isDisposed = true;
            }
        }

        private void Disconnect()
        {
            RemotingServices.Disconnect(this);

            foreach (MarshalByRefObject nestedMarshalByRefObject in this.NestedMarshalByRefObjects)
            {
                if (nestedMarshalByRefObject is DeterministicMarshalByRefObject deterministicObject)
                {
                    // Dispose rather than Disconnect, so nested objects also release their own
                    // nested objects.
                    deterministicObject.Dispose();
                }
                else
                {
                    RemotingServices.Disconnect(nestedMarshalByRefObject);
                }
            }
        }
    }
}
