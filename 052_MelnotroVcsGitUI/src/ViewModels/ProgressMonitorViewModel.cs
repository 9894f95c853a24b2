/*
 * Holds the state a progress window binds to: a task label, two value/maximum pairs for the
 * current step and the whole run, and a cancel flag. Each value or maximum setter also raises
 * change notification for the matching percentage text, which is computed on read rather than
 * stored. The cancel command sets IsCanceled and is disabled once it is set. BackgroundDialogBase
 * sets the same flag to end the dialog.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class ProgressMonitorViewModel : NotifyPropertyChangedBase, IProgressMonitorViewModel
    {
        /// <summary>
        /// Standard .NET percent format with one decimal place. The ratio is multiplied by 100, and
        /// the placement of the symbol depends on the current culture.
        /// </summary>
        private const string PercentFormat = "p1";

        private bool isCancelled;
        private string title;
        private string task;

        private double maximum;
        private double currentValue;

        private double overallMaximum;
        private double overallValue;

        public ProgressMonitorViewModel()
        {
            // Cancel is one-way here: nothing in this class clears IsCanceled.
            this.CancelCommand = new RelayCommand<object>(_ => this.IsCanceled = true, _ => !this.IsCanceled);
        }

        public ICommand CancelCommand { get; }

        public double Maximum
        {
            get => this.maximum;
            // ValueForDisplay depends on Maximum, so both names are announced.
            set => this.SetAndNotifyChangedProperties(ref this.maximum, value, nameof(this.Maximum), nameof(this.ValueForDisplay));
        }

        public double Value
        {
            get => this.currentValue;
            set => this.SetAndNotifyChangedProperties(ref this.currentValue, value, nameof(this.Value), nameof(this.ValueForDisplay));
        }

        public bool IsCanceled
        {
            get => this.isCancelled;
            set => this.Set(ref this.isCancelled, value);
        }

        public double OverallMaximum
        {
            get => this.overallMaximum;
            set => this.SetAndNotifyChangedProperties(ref this.overallMaximum, value, nameof(this.OverallMaximum), nameof(this.OverallValueForDisplay));
        }

        public double OverallValue
        {
            get => this.overallValue;
            set => SetAndNotifyChangedProperties(ref this.overallValue, value, nameof(this.OverallValue), nameof(this.OverallValueForDisplay));
        }

        public string Title
        {
            get => this.title;
            set => this.Set(ref this.title, value);
        }

        public string Task
        {
            get => this.task;
            set => this.Set(ref this.task, value);
        }

        public string OverallValueForDisplay
        {
            get
            {
                // A zero maximum returns empty text instead of dividing by zero.
                if (OverallMaximum == 0)
                {
                    return string.Empty;
                }

                return (OverallValue / OverallMaximum).ToString(PercentFormat);
            }
        }

        public string ValueForDisplay
        {
            get
            {
                if (Maximum == 0)
                {
                    return string.Empty;
                }

                // For example, Value 30 and Maximum 80 give 0.375, shown as 37.5 %. Values above
                // the maximum show more than 100 %.
                return (Value / Maximum).ToString(PercentFormat);
            }
        }
    }
}
