/*
 * Wraps a footprint's data for display and asks its owner, through a callback, whether this view
 * model is the current footprint. Equality compares the wrapped data with ==, and the hash code
 * comes from the same data.
 */
using System;
using System.Diagnostics;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.UI.Controls;

namespace Melnotro.Edp.UI.ViewModels
{
    [DebuggerDisplay("{Name}")]
    public class PcbFootprintViewModel : NotifyPropertyChangedBase
    {
        private readonly Func<PcbFootprintViewModel, bool> getIsCurrent;

        public PcbFootprintViewModel(PcbFootprintData model, Func<PcbFootprintViewModel, bool> getIsCurrent)
        {
            FootprintData = model;
            this.getIsCurrent = getIsCurrent;
        }

        public PcbFootprintData FootprintData { get; }

        public string Name => FootprintData.Name;

        public string Description => FootprintData.Description;

        /// <summary>
        /// The callback runs on every read; the owner calls OnCurrentChanged so that bindings read
        /// the value again.
        /// </summary>
        public bool IsCurrent => getIsCurrent(this);

        public void OnCurrentChanged()
        {
            OnPropertyChanged(nameof(IsCurrent));
        }

        public override bool Equals(object obj)
        {
            // A null obj, or an object that is not this type, puts null on the right-hand side of
            // the comparison.
            return FootprintData == (obj as PcbFootprintViewModel)?.FootprintData;
        }

        public override int GetHashCode()
        {
            return FootprintData.GetHashCode();
        }
    }
}
