/*
 * Keeps at most one variant open beside the root project, in a child DI scope run by
 * VariantProjectScopeManager. Opening asks IVariantProjectOpener for the variant's state, stores
 * it with its name, opens the scope and raises VariantChanged; closing undoes each step. AutoWire
 * and Resolve open the requested variant only when a different one (or none) is open, then take
 * services from the scope. Root project changes may close the variant, and root recompilations
 * trigger a recompile through the variant's compile controller unless suspended.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
	public class VariantProjectManager : IDisposable, IVariantProjectManager
	{
		private readonly IProjectChangedController m_projectChanged;
		private readonly IStatusStripController m_statusStrip;
		private readonly ICompileController m_compileController;

		private bool m_disposed;
		private IAutowirer m_autowirer;
		private ICompileController m_variantCompileController;
		/// <summary>
		/// Cleared by SuspendVariantRecompilationOnRootRecompilation; while false, root recompiles
		/// are not passed on to the variant.
		/// </summary>
		private bool m_recompileVariantWhenRootRecompiles = true;

		public event EventHandler VariantChanged;

		public IProjectState VariantState { get; private set; }
		public string CurrentVariantName { get; private set; }
		/// <summary>
		/// Set only by a successful open; CloseCore leaves it unchanged, so after a close it still
		/// holds the last opened variant's errors.
		/// </summary>
		public InvalidVariationErrorCollection CurrentInvalidVariations { get; private set; }

		protected readonly VariantProjectScopeManager m_scopeManager;
		protected readonly IVariantProjectOpener m_variantOpener;
		protected readonly ScopeCollection m_scopeCollection;

		public VariantProjectManager(VariantProjectScopeManager manager, IVariantProjectOpener variantOpener,
			IProjectChangedController projectChanged, IStatusStripController statusStrip,
			ICompileController compileController)
		{
			m_scopeManager = manager;
			m_variantOpener = variantOpener;
			m_projectChanged = projectChanged;
			m_statusStrip = statusStrip;
			m_compileController = compileController;

			// These subscriptions last for the manager's lifetime and are removed only in Dispose.
			m_compileController.CodeFilesRecompiled += m_compileController_CodeFilesRecompiled;
			m_projectChanged.ProjectChanged += m_projectChanged_ProjectChanged;

			var scopeCollection = new ScopeCollection();
			// Resolving this collection from the variant scope assigns m_autowirer and
			// m_variantCompileController; AutoWire and the recompile handler depend on these
			// fields.
			scopeCollection.Add<IAutowirer>(x => m_autowirer = x);
			scopeCollection.Add<ICompileController>(x => m_variantCompileController = x);
			m_scopeCollection = scopeCollection;

			m_scopeManager.AddCollection(m_scopeCollection);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				if (disposing)
				{
					// Only managed disposal closes the variant; the event handlers are detached in
					// either case.
					Close();
				}

				m_projectChanged.ProjectChanged -= m_projectChanged_ProjectChanged;
				m_compileController.CodeFilesRecompiled -= m_compileController_CodeFilesRecompiled;
				m_disposed = true;
			}
		}

		public void Close()
		{
			// Returns without raising VariantChanged when nothing is open, so repeated closes
			// notify only once.
			if (VariantState == null && !m_scopeManager.IsOpen)
			{
				return;
			}

			CloseCore();
			VariantChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Closes the scope before disposing VariantState and clears the name on both objects; it
		/// raises no event and leaves that to the caller.
		/// </summary>
		private void CloseCore()
		{
			m_scopeManager.Close();
			m_scopeManager.ClearProjectState();
			m_scopeManager.CurrentVariantName = null;

			VariantState?.Dispose();
			VariantState = null;
			CurrentVariantName = null;
		}

		public async Task<Result> AutoWire(string variantName, ICanOpenVariant canOpenVariant, params object[] items)
		{
			Result opened = await OpenVariantIfRequiredAsync(variantName, canOpenVariant);

			if (opened.IsSuccess)
			{
				// Wiring happens only after a successful open or when the same variant was already
				// open, so the variant scope has supplied m_autowirer.
				m_autowirer.Wire(items);
			}

			return opened;
		}

		public Task<Result> OpenVariantAsync(string variantName, ICanOpenVariant openVariantCheck)
		{
			return OpenVariantCoreAsync(variantName, openVariantCheck);
		}

		public IDisposable SuspendVariantRecompilationOnRootRecompilation()
		{
			// A single flag, not a count: disposing any returned handle sets it back to true.
			m_recompileVariantWhenRootRecompiles = false;
			return new ActionDisposable(() => m_recompileVariantWhenRootRecompiles = true);
		}

		/// <summary>
		/// Loads a variant's state without making it current: there is no scope change and no
		/// event, and nothing here keeps or disposes the returned state.
		/// </summary>
		public async Task<Result<IProjectState>> LoadVariantState(string variantName)
		{
			Result<OpenVariantData> opened = await m_variantOpener.OpenAsync(variantName);
			// On failure the errors are kept and the item is null.
			return Result.WithItem<IProjectState>(opened, opened.IsSuccess ? opened.Item.ProjectState : null);
		}

		public async Task<Result<T>> Resolve<T>(ResolveFromVariantTask<T> task, ICanOpenVariant canOpenVariant) where T : class
		{
			Result opened = await OpenVariantIfRequiredAsync(task.VariantName, canOpenVariant);

			if (opened.IsSuccess)
			{
				Result<T> resolved = await task.ResolveAsync(m_scopeManager);
				// The item and state come from the task, but errors from opening and resolving are
				// combined.
				return new Result<T>(resolved.Item, resolved.State, opened.Errors.Concat(resolved.Errors));
			}

			// After a failed or cancelled open, the opening outcome is returned with a null item,
			// because T is a class.
			return Result.WithItem<T>(opened, default);
		}

		protected virtual async Task<Result> OpenVariantCoreAsync(string variantName, ICanOpenVariant canOpenCheck)
		{
			// A declined check returns Cancelled before anything is closed, so the current variant
			// stays open.
			if (!canOpenCheck.Check())
			{
				return Result.Cancelled();
			}

			// The previous variant is closed before the new one opens, so a failed open leaves no
			// variant open and raises VariantChanged only if a variant was closed.
			bool wasOpen = VariantState != null || m_scopeManager.IsOpen;
			CloseCore();

			Result<OpenVariantData> opened = await m_variantOpener.OpenAsync(variantName);
			if (!opened.IsSuccess)
			{
				if (wasOpen)
				{
					VariantChanged?.Invoke(this, EventArgs.Empty);
				}
				return opened.WithoutItem();
			}

			// The state and names are stored before SetProjectState and Open, so the scope is
			// built for the new variant; the scope manager's CurrentVariantName is read by its
			// banner registration.
			VariantState = opened.Item.ProjectState;
			CurrentInvalidVariations = opened.Item.VariationErrors;
			CurrentVariantName = variantName;
			m_scopeManager.CurrentVariantName = variantName;
			m_scopeManager.SetProjectState(VariantState);
			m_scopeManager.Open();

			// Subclass hook that runs after the scope is open but before VariantChanged is raised.
			OnScopeOpened();

			VariantChanged?.Invoke(this, EventArgs.Empty);
			m_statusStrip.SetStatusText($"Opened variant {variantName}");

			return opened.WithoutItem();
		}

		protected virtual void OnScopeOpened()
		{
		}

		protected async Task<Result> OpenVariantIfRequiredAsync(string variantName, ICanOpenVariant openVariant)
		{
			// Names are compared ignoring case, so "A" and "a" count as already open; a match
			// counts only while the variant scope is open.
			if (m_scopeManager.IsOpen && string.Equals(variantName, CurrentVariantName, StringComparison.InvariantCultureIgnoreCase))
			{
				return Result.Success();
			}

			Result opened = await OpenVariantAsync(variantName, openVariant);
			return opened;
		}

		private void m_projectChanged_ProjectChanged(object sender, PendingChangesEventArgs e)
		{
			// A Major change always closes the variant; a Minor change closes it only without the
			// Variants flag. For example, Minor|Variants keeps it open, while Minor alone closes
			// it.
			if (e.PendingChanges.IsSet(ProjectDirtiness.Major) ||
				(e.PendingChanges.IsSet(ProjectDirtiness.Minor) && !e.PendingChanges.IsSet(ProjectDirtiness.Variants)))
			{
				Close();
			}
		}

		private void m_compileController_CodeFilesRecompiled(object sender, CodeFilesRecompiledEventArgs e)
		{
			if (VariantState != null && m_recompileVariantWhenRootRecompiles)
			{
				// If either device-file flag is set, true is passed to Recompile; any other
				// compilation type passes false.
				bool recompileAllDevice = (e.CompilationType & CompilationType.AllDeviceFiles) != 0 ||
										  (e.CompilationType & CompilationType.SingleDeviceFile) != 0;
				// The field is null until resolving m_scopeCollection assigns it.
				m_variantCompileController?.Recompile(recompileAllDevice);
			}
		}
	}
}
