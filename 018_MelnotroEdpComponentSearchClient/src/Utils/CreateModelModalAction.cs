/*
 * Exposes two factory getters to COM late-bound callers under fixed dispatch IDs. Each call
 * returns a newly constructed released-item form factory or modal action factory, so no instance
 * is shared between calls.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using Rt_EDMS;
using VaultExplorer.ReleasedItemForm.Interfaces;
using VaultExplorer.ModalActions.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class CreateModelModalAction : VaultExplorer.Aspect.Interfaces.IReleasedItemForm_ModalAction_FactoriesAccessible
	{
		[DispId(3499)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IReleasedItemFormFactory GetReleasedItemFormFactory()
		{
			return new ReleasedItemFormFactory();
		}

		[DispId(3500)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IModalActionFactory GetModalActionFactory()
		{
			return new ModalActionFactory();
		}
	}
}
