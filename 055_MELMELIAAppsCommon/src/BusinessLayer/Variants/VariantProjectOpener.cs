/*
 * Builds the project state for a named variant of the root project. The name is looked up in the
 * root preamble, and the open then runs on a dedicated thread. The state loads either from the
 * root's pack file, keyed by variant name, or from its project file through IProjectOpener, given
 * the Variant itself. Both paths return a failure with the collected errors when no state results,
 * and otherwise a success holding the state, the engine's variant-opening errors and the collected
 * errors.
 */
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.IO;
using MELMELIA.Threading;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	[Lifetime(Lifetime.ProjectInstance)]
	public class VariantProjectOpener : IVariantProjectOpener
	{
		private readonly IProjectState m_rootProjectState;
		private readonly IProjectOpener m_projectOpener;
		private readonly OpenPackFileTask.Factory m_openPackFileTask;

		/// <summary>
		/// Pack-file roots are recognised by the type of their IO context; this choice sets the
		/// loading path and blocks export.
		/// </summary>
		private bool IsRootFromPackFile => m_rootProjectState.ProjectIo is PackFileIoContext;

		public VariantProjectOpener(IProjectState state, IProjectOpener opener, OpenPackFileTask.Factory openPackFile)
		{
			m_rootProjectState = state;
			m_projectOpener = opener;
			m_openPackFileTask = openPackFile;
		}

		public async Task<Result<OpenVariantData>> OpenAsync(string variantName)
		{
			return await StartOpenAsync(variantName, false).ConfigureAwait(false);
		}

		public async Task<Result<OpenVariantData>> OpenForExportAsync(string variantName)
		{
			// Single-variant export is supported only for roots that are not pack files; this
			// throws instead of returning a failed Result.
			if (IsRootFromPackFile)
			{
				throw new System.InvalidOperationException("Cannot export specific variants from a Pack (.xjp) file");
			}
			return await StartOpenAsync(variantName, true).ConfigureAwait(false);
		}

		private async Task<Result<OpenVariantData>> StartOpenAsync(string variantName, bool exportingSingleVariant)
		{
			Variant variantData = FindVariant(variantName);
			if (variantData == null)
			{
				// An unknown name fails at once, before any thread is started.
				return Result.Failure<OpenVariantData>(new Error[] { new Error($"Variant '{variantName}' not found in project."), });
			}

			// Opening runs on a dedicated thread, and ConfigureAwait(false) lets the continuation
			// run without returning to the caller's context.
			return await DedicatedThreadTask.Run(() =>
			{
				return OpenCore(variantData, exportingSingleVariant);
			}).ConfigureAwait(false);
		}

		private Variant FindVariant(string variantName)
		{
			// Exact, case-sensitive match, unlike the case-insensitive check in
			// VariantProjectManager; when names repeat, the first match is used.
			return m_rootProjectState.Preamble.Variants.FirstOrDefault(v => v.Name == variantName);
		}

		private Result<OpenVariantData> OpenCore(Variant variant, bool exportingSingleVariant)
		{
			FileDebug.FileDebugSystem.CurrentThreadName = "OpenVariant";

			if (IsRootFromPackFile)
			{
				// The pack path gets only the variant name, while the project-file path gets the
				// whole Variant object.
				return OpenFromPackFile(new OpenVariantParameters(variant.Name, exportingSingleVariant));
			}
			else
			{
				return OpenFromXjdFile(new OpenVariantParameters(variant, exportingSingleVariant));
			}
		}

		private Result<OpenVariantData> OpenFromPackFile(OpenVariantParameters openDetails)
		{
			OpenPackFileTask task = m_openPackFileTask(m_rootProjectState.ProjectPath, openDetails);
			task.Run();

			// Errors are copied before the state check, so they are returned on success as well as
			// on failure.
			var errors = task.Errors.ToList();

			var state = task.ProjectState;
			if (state == null)
			{
				return Result.Failure<OpenVariantData>(errors);
			}

			return Result.Success(new OpenVariantData(state, state.Engine.OpenVariantErrors), errors);
		}

		private Result<OpenVariantData> OpenFromXjdFile(OpenVariantParameters openDetails)
		{
			// A new IO context on the root's base directory is used instead of the root's own
			// ProjectIo.
			var context = new BaseIoContext(m_rootProjectState.ProjectIo.BaseDir);
			var opened = m_projectOpener.OpenProjectVariant(context, m_rootProjectState.ProjectPath, openDetails);
			var state = opened.Item1;
			var errors = opened.Item2;

			if (state == null)
			{
				return Result.Failure<OpenVariantData>(errors);
			}

			return Result.Success(new OpenVariantData(state, state.Engine.OpenVariantErrors), errors);
		}
	}
}
