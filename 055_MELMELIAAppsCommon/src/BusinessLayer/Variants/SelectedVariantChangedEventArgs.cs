/*
 * Event data holding the VariantRunSelection that goes with a selected-variant change.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	public class SelectedVariantChangedEventArgs : EventArgs
	{
		public VariantRunSelection Selection { get; }

		public SelectedVariantChangedEventArgs(VariantRunSelection selection)
		{
			Selection = selection;
		}
	}
}
