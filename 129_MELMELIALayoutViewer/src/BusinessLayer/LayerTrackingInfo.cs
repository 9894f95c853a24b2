/*
 * Mutable holder for one layer's description strings, defaulting to empty, plus sets of overflow
 * strings and ISelectable items; the set references are fixed but their contents can change.
 */
using System.Collections.Generic;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class LayerTrackingInfo
    {
        public LayerTrackingInfo()
        {
        }

        public string LayerName = "";
        public string CompDesc = "";
        public string NetDesc = "";
        public string PinDesc = "";
        public string Diameter = "";
        public readonly HashSet<string> Overflow = new HashSet<string>();
        public readonly HashSet<ISelectable> Selectables = new HashSet<ISelectable>();
    }
}
