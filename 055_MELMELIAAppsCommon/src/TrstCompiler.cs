using System;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Hwif;
using MELMELIA.PinMap;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Debugger;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// One instance is shared per project lifetime scope, so the runtime and UI are reused across
	/// runs within that scope.
	/// </summary>
	[Lifetime( Lifetime.InstancePerLifetimeScope, LifetimeScope.Project )]
	public class TrstCompiler : ITrstCompiler, IDisposable
	{
		public event EventHandler<RuntimeCreatedEventArgs> RuntimeCreated;

		private readonly IDebuggingConfigFactory m_debugConfigFactory;
		private readonly Func<XJEaseUserInteraction> m_uiFactory;

		private readonly IVariantAwareProjectStateService m_variantAwareProjectStateService;
		private XJERuntime m_runtime;
		private TeleportingSequenceRunner m_sequenceRunner;
		private XJEaseUserInteraction m_ui;

		private bool m_isDisposed;

		#region Public properties

		public XJERuntime CurrentRuntime => m_runtime;
		public XJEaseUserInteraction CurrentUserInteraction => m_ui;
		#endregion

		public TrstCompiler(IVariantAwareProjectStateService projectStateService, IDebuggingConfigFactory debugConfigFactory, Func<XJEaseUserInteraction> uiFactory)
		{
			// To avoid wasting time, each time the main XJEase engine changes, the TRST Runtime is destroyed, but only re-created lazily the next time we assign a sequence runner.
			m_variantAwareProjectStateService = projectStateService;
			// Unsubscribed in Dispose; otherwise the project state service would keep this
			// compiler alive.
			m_variantAwareProjectStateService.ProjectStateChanged += m_variantAwareProjectStateService_ProjectStateChanged;
			m_debugConfigFactory = debugConfigFactory;
			m_uiFactory = uiFactory;
		}

		#region Dispose methods

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(!m_isDisposed && disposing)
			{
				m_variantAwareProjectStateService.ProjectStateChanged -= m_variantAwareProjectStateService_ProjectStateChanged;
				if(m_runtime != null)
				{
					m_runtime.Dispose();
					// m_ui is always created together with m_runtime, so it is non-null whenever
					// m_runtime is.
					m_ui.Dispose();
					m_runtime = null;
				}
			}
			m_isDisposed = true;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// <para>Creates (or reuses) an XJEase runtime for the specified hwif with config for TRST and passes through the sequence runner. Returns a disposable which will restore the original <see cref="ISequenceRunner"/> on the HWIF.</para>
		/// <para>Creating and destroying the XJEase runtime is relatively slow, so to improve performance the Unit Test View will keep the runtime alive between several test runs.</para>
		/// <para>The latest <see cref="XJERuntime"/> instance is accessible via <see cref="CurrentRuntime"/>.</para>
		/// </summary>
		public IDisposable AssignSequenceRunner( HardwareHandle hwif, PersistedGlobalVariables? globals = null )
		{
			if(hwif == null)
				throw new ArgumentNullException(nameof(hwif));

			// This might be missing after aborting a run
			if(m_runtime != null)
			{
				// Any runtime left from an earlier run is discarded, so each assignment gets a
				// fresh runtime built from the current engine.
				m_runtime.Dispose();
				m_runtime = null;
			}

			// Create a default sequence runner first
			hwif.TrstRunner = hwif.GetDefaultSequenceRunner();

			// Only create an runtime if there is an Xjease function in the TRST
			if(hwif.PinMap.TrstContainsXJEaseStep() || hwif.PinMap.TrstContainsProfileStep())
			{
				var engine = m_variantAwareProjectStateService.GetEngine();

				// Checked before any runtime is built, so code errors are reported as a hardware
				// error rather than failing partway through the sequence.
				if (engine.Preamble.CodeErrors.Errors.Any())
					throw new HardwareException("The project contains an XJEase function in the TRST sequence and there are XJEase code errors in the project.");

				try
				{
					// Replace UI with one set up for this run
					m_ui?.Dispose();
					m_ui = m_uiFactory();

					var dbg = m_debugConfigFactory.Create();
					m_runtime = engine.GetRuntime(hwif.Device, ui: m_ui, circuitConfiguration: new CircuitConfiguration(false, null, null, true), hwifConfiguration: hwif.Config, debugConfiguration: dbg);
					RuntimeCreated?.Invoke(this, new RuntimeCreatedEventArgs(m_runtime, m_ui));

					// Caller-supplied globals take priority; otherwise they are read from the
					// engine's current symbols.
					globals = globals ?? GetGlobalVariables();
					hwif.TrstRunner = m_sequenceRunner = new TeleportingSequenceRunner(hwif, m_runtime, globals);
					// Disposing the returned assignment restores the default runner and disposes
					// this runtime; m_runtime still refers to it afterwards.
					return new TrstRunnerAssignment(hwif, m_runtime);
				}
				catch (XJEaseException ex)
				{
					throw new HardwareException(ex.Message, ex);
				}
			}

			return new TrstRunnerAssignment();
		}

		public IDisposable BeginOperation()
		{
			// Returns a no-op disposable when there is no runtime, so callers can always use it in
			// a using block.
			if (m_runtime != null && m_sequenceRunner != null)
				return m_sequenceRunner.BeginOperation();

			// this could either be on purpose - you've release your own runtime, or temporarily created a runtime
			// with the (legacy) TestResetState class,
			// so don't throw an exception
			return ActionDisposable.CreateNull();
		}

		public PersistedGlobalVariables GetGlobalVariables()
		{
			return new PersistedGlobalVariables(m_variantAwareProjectStateService.GetEngine().Symbols.GlobalVariables);
		}
		#endregion

		private void m_variantAwareProjectStateService_ProjectStateChanged(object sender, EventArgs e)
		{
			// The runtime is only disposed and the field is kept; the next AssignSequenceRunner
			// replaces it, and TeleportingSequenceRunner checks IsDisposed before ending a
			// session.
			m_runtime?.Dispose();
		}

		/// <summary>
		/// Returns the HWIF to the default sequence runner on dispose.
		/// </summary>
		private sealed class TrstRunnerAssignment : IDisposable
		{
			private readonly HardwareHandle m_hwif;
			private readonly XJERuntime m_runtime;

			private bool m_isDisposed;

			public TrstRunnerAssignment() {}

			public TrstRunnerAssignment(HardwareHandle hwif, XJERuntime runtime)
			{
				m_hwif = hwif;
				m_runtime = runtime;
			}

			public void Dispose()
			{
				if(m_isDisposed)
					return;

				// Ensure we return the HWIF to an acceptable state.
				if(m_hwif != null && !m_hwif.IsDisposed)
					m_hwif.TrstRunner = m_hwif.GetDefaultSequenceRunner();

				m_runtime?.Dispose();
				m_isDisposed = true;
			}
		}
	}
}
