using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;

// C++/CLI start-up glue that Module1 refers to (the module's own copies, as every mixed assembly has).
namespace f
{
    internal enum Progress
    {
        NotStarted = 0,
        Started = 1,
        Finished = 2
    }

    internal enum __scrt_native_startup_state
    {
        uninitialized = 0,
        initializing = 1,
        initialized = 2
    }

    /// <summary>Opaque 8-byte native handle slot holding the load-failure message.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
        private long m_value;
    }

    /// <summary>Marker type whose module is this assembly's module.</summary>
    internal static class ThisModule
    {
    }

    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>Carries the exception thrown while the first load failure was being rolled back.</summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public Exception NestedException { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    /// <summary>Handlers run, newest first, when the domain unloads or the process exits.</summary>
    internal class ModuleUninitializer : Stack
    {
        private static readonly object s_lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            EventHandler handler = SingletonDomainUnload;
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (s_lock)
            {
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
        }

        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            lock (s_lock)
            {
                foreach (EventHandler handler in this)
                    handler(source, arguments);
            }
        }
    }
}

// The C++ standard library namespace the decompiled module imports.
namespace std
{
}
