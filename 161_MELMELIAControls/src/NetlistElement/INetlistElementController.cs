using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.NetlistElement
{
    /// <summary>Finds the devices, nets and pins a netlist element box offers for typed text.</summary>
    public interface INetlistElementController
    {
        NetlistElementDisplay Display { get; set; }

        bool AreBoardsDisplayed { get; }

        event EventHandler Reset;

        void Invalidate();

        IEnumerable<NetlistElementDropDownItem> Search(int maxItems, string text, out bool tooManyResults, bool boardsIncluded = true);
    }
}
