using System;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Events relating to project variants. The nature of the project reopen system is that most
	/// controllers will reset or otherwise notice the reopen event, and as a result there's less need for
	/// other events in this class, however a few additional cases apply - especially the
	/// <see cref="Cache{T}"/> class that clears cached information when <see cref="VariantsModified"/> is raised.
	/// </summary>
	public interface IVariantsModified
	{
		/// <summary>
		/// The TextEventArgs carries text that goes with the change; any Cache listening clears
		/// itself on this event.
		/// </summary>
		event EventHandler<TextEventArgs> VariantsModified;
		
		event EventHandler VariantProfileSelectionChanged;
	}
}
