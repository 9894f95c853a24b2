/*
 * Computes a minimum wizard size, either given directly or as the widest and tallest MinimumSize
 * among the pages' controls; the two maxima may come from different pages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Controls.Wizard
{
    public class WizardSizeCalculator
    {
        public Size MinimumSize { get; }

        public WizardSizeCalculator(Size minimum)
        {
            MinimumSize = minimum;
        }

        public WizardSizeCalculator(params IWizardPage[] pages)
        {
            MinimumSize = CalculateSize(pages);
        }

        public WizardSizeCalculator(IEnumerable<IWizardPage> pages)
        {
            MinimumSize = CalculateSize(pages);
        }

        private Size CalculateSize(IEnumerable<IWizardPage> pages)
        {
            Guard.AgainstNullOrEmpty(pages, nameof(pages));

            var minSizes = pages.Select(p => p.WizardControl.MinimumSize);
            // Pages of 300x200 and 250x400 give 300x400; minSizes is deferred, so pages is
            // enumerated once for each maximum.
            int maxWidth = minSizes.Select(s => s.Width).Max();
            int maxHeight = minSizes.Select(s => s.Height).Max();

            return new Size(maxWidth, maxHeight);
        }
    }
}
