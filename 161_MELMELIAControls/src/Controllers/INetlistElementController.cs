/*
 * Defines the netlist element kinds a search can cover, as combinable bit flags, and the contract
 * for a controller that searches those elements and signals resets.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Common;

namespace MELMELIA.Controls.Controllers
{
	[Flags]
	public enum NetlistElementDisplay
	{
		None = 0,
		Devices = 1,
		Nets = 2,
		Pins = 4,
		PinOnNets = 8,
		ExternalBoards = 1 << 16,
		Cores = 1 << 17,
	}

	public interface INetlistElementController
	{
		NetlistElementDisplay Display { get; set; }
		bool AreBoardsDisplayed { get; }

		event EventHandler Reset;

		void Invalidate();

		IEnumerable<NetlistElementDropDownItem> Search(int maxItems, string text, out bool tooManyResults, bool boardsIncluded = true);
	}
}
