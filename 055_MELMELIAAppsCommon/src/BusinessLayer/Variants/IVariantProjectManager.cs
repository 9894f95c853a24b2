/*
 * Declares management of the open variant. Opening, auto-wiring or resolving against a named
 * variant each run asynchronously, return a Result and take an ICanOpenVariant. It also exposes
 * closing, the current variant's name, state and invalid variations, and a change event.
 */
using System;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	public interface IVariantProjectManager
	{
		IProjectState VariantState { get; }

		InvalidVariationErrorCollection CurrentInvalidVariations { get; }

		string CurrentVariantName { get; }

		event EventHandler VariantChanged;
		
		void Close();

		Task<Result> OpenVariantAsync(string variantName, ICanOpenVariant canOpenVariant);

		Task<Result> AutoWire(string variantName, ICanOpenVariant canOpenVariant, params object[] items);

		/// <summary>
		/// T must be a reference type, and it is carried through to the returned Result.
		/// </summary>
		Task<Result<T>> Resolve<T>(ResolveFromVariantTask<T> task, ICanOpenVariant canOpenVariant) 
			where T : class;
		
		IDisposable SuspendVariantRecompilationOnRootRecompilation();
	}
}
