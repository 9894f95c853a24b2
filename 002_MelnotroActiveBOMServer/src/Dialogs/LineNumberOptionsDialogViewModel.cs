/*
 * Holds the start value and step for line numbering. Both setters clamp, keeping StartValue at 0
 * or more and Increment at 1 or more; for example, -5 becomes 0 and 0 becomes 1.
 */
using System;
using Melnotro.BOM.Common.UI.Dialogs.Core;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class LineNumberOptionsDialogViewModel : DialogViewModelBase
    {
        public override string Title { get; } = "Line # Options";

        public LineNumberOptionsDialogViewModel(int startValue, int increment)
        {
            // Going through the setters means the constructor arguments are clamped too.
            Increment = increment;
            StartValue = startValue;
        }

        private int increment;
        private int startValue;

        public int StartValue
        {
            get { return startValue; }
            set { Set(ref startValue, Math.Max(0, value)); }
        }
        
        public int Increment
        {
            get { return increment; }
            set { Set(ref increment, Math.Max(1, value)); }
        }
    }
}
