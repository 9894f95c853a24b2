/*
 * Carries a constant-pin change notification: whether listeners must repopulate, and the list of
 * pin edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public class ConstantPinsChangedEventArgs : EventArgs
    {
        public bool RepopulateRequired { get; }
        public IEnumerable<ConstantPinEdit> PinEdits { get; }

        public ConstantPinsChangedEventArgs(bool repopulateRequired,
                                            IEnumerable<ConstantPinEdit> edits)
        {
            RepopulateRequired = repopulateRequired;
            // Copied to a list so that lazy sequences run once, when the args are built.
            PinEdits = edits.ToList();
        }
    }
}
