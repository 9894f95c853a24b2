/*
 * Turns the schematic's pin-selection callback into a .NET event. The callback's list string is
 * parsed by PinNames.Parse, and the resulting names are raised through PinSelectionChanged.
 * PainterInfo separately pairs a pattern with a file path.
 */
using System;
using System.Collections.Generic;
using Melnotro.Edp.UI.Utils;

namespace Melnotro.Edp.UI.Classes
{
    class ComponentPinSelectionListener : Rt_Schematic.IComponentPinSelectionListener
    {
        public event EventHandler<ComponentPinSelectionChangedEventArgs> PinSelectionChanged;
        
        
        /// <summary>
        /// Implemented explicitly, so it can only be reached through the interface. With no
        /// subscribers the string is still parsed, but no event is raised.
        /// </summary>
        void Rt_Schematic.IComponentPinSelectionListener.ComponentPinSelectionChanged(string argNewPinSelectionList)
        {
            IEnumerable<string> pins = PinNames.Parse(argNewPinSelectionList);

            PinSelectionChanged?.Invoke(this, new ComponentPinSelectionChangedEventArgs
            {
                SelectedPins = pins
            });
        }
    }

    class ComponentPinSelectionChangedEventArgs : EventArgs
    {
        public IEnumerable<string> SelectedPins { get; set; }
    }


    [System.Diagnostics.DebuggerDisplay("{FilePath}, {Pattern}")]
    public class PainterInfo
    {
        public string Pattern { get; set; }

        public string FilePath { get; set; }
    }
}
