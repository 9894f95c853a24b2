/*
 * Declares runtime variant selection. Selecting a variant and making sure the selected one is open
 * both run asynchronously against an owner window. Events report change triggers and selection
 * changes, and DisableVariantSelection returns an IDisposable.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	public interface IRuntimeVariantSelection
	{
		event EventHandler VariantChangeTriggered;

		event EventHandler<SelectedVariantChangedEventArgs> SelectedVariantChanged;

		bool VariantChangeInProgress { get; }
		
		VariantRunSelection Selection { get; }
		
		bool VariantSelectionEnabled { get; }

		bool IsSelectedVariantOpen { get; }

		Task SelectVariant(VariantRunSelection variant, IWin32Window owner);
		
		Task<Result> EnsureSelectedVariantOpen(IWin32Window owner);
		
		IDisposable DisableVariantSelection();
	}
}
