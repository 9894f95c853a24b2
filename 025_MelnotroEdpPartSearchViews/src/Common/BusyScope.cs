using System;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    /// <summary>
    /// Marks the indicator busy until disposed, then puts back what it was before.
    /// </summary>
    public sealed class BusyScope : IDisposable
    {
        private readonly IBusyIndicator indicator;
        private readonly bool wasBusy;

        public BusyScope(IBusyIndicator indicator)
        {
            this.indicator = indicator;
            if (indicator != null)
            {
                wasBusy = indicator.IsBusy;
                indicator.IsBusy = true;
            }
        }

        public void Dispose()
        {
            if (indicator != null)
            {
                indicator.IsBusy = wasBusy;
            }
        }
    }
}
