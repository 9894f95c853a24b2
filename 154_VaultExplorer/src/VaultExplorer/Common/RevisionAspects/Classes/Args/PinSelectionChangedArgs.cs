/*
 * Event data that carries a pin selection, as one string, to the preview handlers.
 */
using System;

namespace VaultExplorer.Common.RevisionAspects.Classes.Args
{
    public class PinSelectionChangedArgs : EventArgs
    {
        public string SelectedPins { get; set; }

        public PinSelectionChangedArgs()
        {
        }
    }
}
