/*
 * Wraps one PadViaTemplate as a drag object so that drag controllers can read it back through
 * Value.
 */
using Melnotro.Controls.Wpf.Drag;
using Melnotro.PCB.Common.DocumentViews.Models;

namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public class PadViaTemplateDragObject : IDragObject<PadViaTemplate>
    {

        public PadViaTemplate Value { get; private set; }

        public PadViaTemplateDragObject(PadViaTemplate template)
        {
            Value = template;
        }

    }
}
