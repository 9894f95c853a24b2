using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Runtime;

namespace MELMELIA.Common
{
    /// <summary>
    /// Contains support methods for "thread static" / "managed thread local" type storage whose lifetime also
    /// encompasses <see cref="AppDomain"/> instances within the same thread chain
    /// </summary>
    public static class AmbientContext
    {
        /// <summary>
        /// Process-wide static per application domain, not per thread; the provider itself decides
        /// what the current thread sees.
        /// </summary>
        private static ContextProvider m_provider;

        /// <summary>
        /// Registers a context provider. Use the context provider to provide a string to have copied into the context for
        /// the running thread as thread static state.
        /// <para/>
        /// The context will be copied to threads in a synchronious method call chain, but will not be copied to async tasks
        /// </summary>
        /// <param name="provider">The context provider to register</param>
        /// <returns>Disposable - a call to dispose will restore the previous context provider</returns>
        public static IDisposable RegisterProvider(ContextProvider provider)
        {
            var previous = m_provider;
            // Passing null restores the empty-string default rather than leaving no provider.
            m_provider = provider ?? DefaultProvider;
            // Disposing re-registers the previous provider; disposals out of nesting order leave
            // whichever was restored last.
            return new ActionDisposable(() => RegisterProvider(previous));
        }

        /// <summary>
        /// Fetch the current context for the thread the call is made from
        /// </summary>
        public static string Current => m_provider();

        private static string DefaultProvider()
        {
            return String.Empty;
        }

        static AmbientContext()
        {
            m_provider = DefaultProvider;
            // Every new application domain gets a forwarder so reads there are answered by this
            // domain's provider.
            Initialisation.AppDomainCreated += AppDomainCreated;
        }

        /// <summary>
        /// Provides the core initialisation support for a newly created <see cref="AppDomain"/>. Must ensure the context
        /// copying logic is established for the new <see cref="AppDomain"/>
        /// </summary>
        private static void AppDomainCreated(object sender, AppDomainCreatedEventArgs e)
        {
            // The forwarder is created here and passed by reference; the registration object is
            // created inside the new domain and registers it there.
            e.AppDomain.CreateInstanceAndUnwrap<RemoteRegistration>(new LocalForwarder());
        }

        /// <summary>
        /// Stub inside the local domain to manage the <see cref="MarshalByRefObject"/> instances passed into the remote domains
        /// call chain
        /// </summary>
        private class LocalForwarder : DeterministicMarshalByRefObject
        {
            /// <inheritdoc cref="ContextProvider" />
            public string Provider()
            {
                // Runs in the original domain, so the remote domain sees the context of the
                // calling thread chain.
                return Current;
            }

            public LocalForwarder()
            {
            }
        }

        /// <summary>
        /// Placeholder to register the context adaption process within a remote <see cref="AppDomain"/>
        /// </summary>
        private class RemoteRegistration : DeterministicMarshalByRefObject
        {
            /// <summary>
            /// Lost subject to garbage collector, needs a strong reference to remain valid
            /// </summary>
            private readonly LocalForwarder m_forwarder;

            /// <inheritdoc />
            protected override IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
            {
                get
                {
                    // Listed so the forwarder's remoting lifetime is managed together with this
                    // object.
                    yield return m_forwarder;

                    foreach (var nested in base.NestedMarshalByRefObjects)
                    {
                        yield return nested;
                    }
                }
            }

            public RemoteRegistration(LocalForwarder forwarder)
            {
                m_forwarder = forwarder;
                RegisterProvider(new ContextProvider(forwarder.Provider));
            }

            /// <see cref="AmbientContext.RegisterProvider"/>
            public void RegisterProvider(ContextProvider provider)
            {
                AmbientContext.RegisterProvider(provider);
            }
        }

        /// <summary>
        /// Callback to provide the context
        /// </summary>
        /// <returns>The context as a string</returns>
        public delegate string ContextProvider();
    }
}
