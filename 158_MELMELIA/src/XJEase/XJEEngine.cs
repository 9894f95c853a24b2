using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Debugger;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// The XJEase engine of an open project. The engine's compiler and circuit state are not in the code base;
    /// this holds what the project state reads of it, the result of a compile (symbols, assembly, external
    /// APIs) and makes runtimes from that result.
    /// </summary>
    public sealed partial class XJEEngine : IDisposable
    {
        private bool m_disposed;

        public XJEEngine(Project preamble)
        {
            Preamble = preamble;
            Io = preamble?.Io;
        }

        public XJEEngine(RootIoContext io, MelmeliaProject project)
        {
            Io = io;
            Project = project;
        }

        public AppId AppId { get; set; }

        public Project Preamble { get; private set; }

        public MelmeliaProject Project { get; }

        public RootIoContext Io { get; }

        /// <summary>The variations of the opened variant that could not be applied to the project.</summary>
        public InvalidVariationErrorCollection OpenVariantErrors { get; } = new InvalidVariationErrorCollection();

        private readonly TestDeviceCollection m_testDevices = new TestDeviceCollection();
        private readonly MultiValueDictionary<NCComponent, DeviceCompileState> m_variantDevices = new MultiValueDictionary<NCComponent, DeviceCompileState>();
        private CompiledAssembly m_assembly;
        private SymbolTableQuery m_symbols;

        /// <summary>The symbols of the last compile (an empty table for the preamble until one is made).</summary>
        internal SymbolTable SymbolTable { get; private set; }

        /// <summary>Query over the symbols of the last compile.</summary>
        public SymbolTableQuery Symbols
        {
            get
            {
                if (SymbolTable == null)
                    SymbolTable = new SymbolTable(Preamble);
                return m_symbols ?? (m_symbols = new SymbolTableQuery(Preamble, SymbolTable, m_testDevices, m_variantDevices));
            }
        }

        /// <summary>The engine's JTAG settings, which the project's own settings update for each runtime.</summary>
        internal JtagConfiguration JtagConfig { get; } = new JtagConfiguration();

        /// <summary>The external .NET APIs the compiled code calls.</summary>
        internal IEnumerable<ExternalApiDetails> ExternalDlls { get; private set; } = Enumerable.Empty<ExternalApiDetails>();

        /// <summary>
        /// Keeps the result of compiling the project's code: its symbols, assembly and external APIs, and the
        /// compiled test devices.
        /// </summary>
        internal void SetCompiled(SymbolTable symbols, CompiledAssembly assembly, IEnumerable<ExternalApiDetails> externalDlls,
            IEnumerable<DeviceCompileState> testDevices = null)
        {
            SymbolTable = symbols;
            m_symbols = null;
            m_assembly = assembly;
            ExternalDlls = externalDlls?.ToList() ?? Enumerable.Empty<ExternalApiDetails>();
            foreach (var device in testDevices ?? Enumerable.Empty<DeviceCompileState>())
                m_testDevices.Add(device);
        }

        /// <summary>
        /// Makes an initialised runtime of the compiled project for the given XJLink.
        /// </summary>
        public XJERuntime GetRuntime(IXJLink link, IOutputHandler output = null, IXJEaseUserInteraction ui = null,
            CircuitConfiguration circuitConfiguration = null, HardwareConfig hwifConfiguration = null,
            DebuggingConfig debugConfiguration = null)
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(XJEEngine));
            if (m_assembly == null || Preamble == null)
                throw new XJEaseException("The project's XJEase code has not been compiled.");
            if (Preamble.CodeErrors.Errors.Any())
                throw new XJEaseException("The project's XJEase code has errors.");

            var xjlink = link as XJLink ?? (link != null ? XJLink.Find(link.SerialNumber) : null);
            var runtime = new XJERuntime(this, m_assembly, xjlink, output, ui ?? new NullUserInteraction(), circuitConfiguration, JtagConfig,
                hwifConfiguration, debugConfiguration ?? new DebuggingConfig(), null);
            try
            {
                runtime.Initialise();
            }
            catch
            {
                runtime.Dispose();
                throw;
            }
            return runtime;
        }

        public void Dispose()
        {
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
            m_assembly?.Dispose();
            m_assembly = null;
            Preamble = null;
        }
    }
}
