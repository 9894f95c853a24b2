using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace MELMELIA.Common
{
    /// <summary>
    /// Tracks freed memory of instance objects, used for debugging.
    /// </summary>
    public static class MemoryLeaks
    {
        class InstanceRef
        {
            public WeakReference Reference { get; }
            public bool HasBeenEnumerated { get; set; }

            public InstanceRef(object instance)
            {
                Reference = new WeakReference(instance);
            }
        }

        /// <summary>
        /// Registration takes the write lock because it mutates lists. The readers take the read
        /// lock, but GetNewInstances also sets HasBeenEnumerated under it.
        /// </summary>
        private static readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Lists used to track instances of a particular type.
        /// </summary>
        private static readonly Dictionary<Type, LinkedList<InstanceRef>> m_instances = new Dictionary<Type, LinkedList<InstanceRef>>();

        /// <summary>
        /// A counter to trigger instance-trimming. Most of the time, we add a new instance to the instance map without
        /// removing freed ones. So, every 32nd call, RemoveFreedInstances() prunes the weak references.
        /// </summary>
        private static int m_garbageCollectionCounter = 0;

        /// <summary>
        /// All types that have registered instances.
        /// </summary>
        public static IEnumerable<Type> TrackedTypes => m_instances.Keys;

        /// <summary>
        /// Whether to track instances. Set by clients that are interested in tracking, such as unit tests.
        /// </summary>
        public static bool TrackingEnabled { get; set; } = false;

        /// <summary>
        /// Adds an instance of the given type to the tracked list.
        /// </summary>
        /// <typeparam name="T">The instance's type.</typeparam>
        /// <param name="instance">The instance to track.</param>
        [Conditional("TESTING_ENABLED")]
        public static void RegisterInstance<T>(T instance) where T : class
        {
            // Calls compile away entirely unless the caller is built with TESTING_ENABLED, and
            // even then nothing is recorded until TrackingEnabled is set.
            if (!TrackingEnabled)
            {
                return;
            }

            m_lock.EnterWriteLock();

            try
            {
                // Pruning runs before the add, under the write lock, because it mutates every
                // per-type list.
                RemoveFreedInstances();

                // Instances are keyed by the static type argument T, not by instance.GetType(), so
                // a derived object registered as its base type is listed under the base.
                if (!m_instances.TryGetValue(typeof(T), out LinkedList<InstanceRef> instanceList))
                {
                    instanceList = new LinkedList<InstanceRef>();
                    m_instances.Add(typeof(T), instanceList);
                }

                instanceList.AddLast(new InstanceRef(instance));
            }
            finally
            {
                m_lock.ExitWriteLock();
            }

        }

        /// <summary>
        /// Gets a list of all the instances in the tracked list of the given type.
        /// </summary>
        /// <param name="type">The type to get instances for.</param>
        /// <returns>A list of weak references to all the instances of the specified type.</returns>
        public static IEnumerable<WeakReference> GetInstances(Type type)
        {
            m_lock.EnterReadLock();
            try
            {
                if (m_instances.TryGetValue(type, out LinkedList<InstanceRef> instanceList))
                {
                    // The array is a snapshot, so callers can enumerate it after the lock is
                    // released.
                    return instanceList.Select(x => x.Reference).ToArray();
                }

                return Array.Empty<WeakReference>();
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Gets a list of all the new instances in the tracked list of the given type, that is instances created
        /// and tracked, but not checked yet. Typically used to find out if new instances were created by a
        /// particular chunk of code over the duration of it.
        /// </summary>
        /// <param name="type">The type to get instances for.</param>
        /// <returns>A list of weak references to all the instances of the specified type.</returns>
        public static IEnumerable<WeakReference> GetNewInstances(Type type)
        {
            m_lock.EnterReadLock();
            try
            {
                if (m_instances.TryGetValue(type, out LinkedList<InstanceRef> instanceList))
                {
                    // The list is materialised here so the flags are set while the lock is held.
                    // Each instance is reported at most once across calls.
                    List<WeakReference> newInstances = new List<WeakReference>();

                    foreach (InstanceRef instRef in instanceList.Where(x => !x.HasBeenEnumerated))
                    {
                        newInstances.Add(instRef.Reference);
                        instRef.HasBeenEnumerated = true;
                    }

                    return newInstances;
                }

                return Array.Empty<WeakReference>();
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        private static void RemoveFreedInstances()
        {
            // The post-increment makes the first call prune (0 % 32 == 0), then every 32nd call
            // after it. An int overflow wraps negative, but the modulo still hits zero every 32
            // calls.
            if ((m_garbageCollectionCounter++ % 32) != 0)
            {
                return;
            }

            foreach (Type type in m_instances.Keys)
            {
                LinkedList<InstanceRef> instanceList = m_instances[type];
                for (var current = instanceList.First; current != null;)
                {
                    // Next is captured before a possible Remove, because a removed node's Next is
                    // null.
                    var next = current.Next;
                    if (!current.Value.Reference.IsAlive)
                    {
                        instanceList.Remove(current);
                    }

                    current = next;
                }
            }
        }
    }
}
