/*
 * Holds search text and runs the given filter action when Value is set through SetAndRun; Reapply
 * runs it again with the current text.
 */
using System;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public sealed class SearchTextViewModel : NotifyPropertyChangedBase
    {
        private readonly Action<string> filterAction;
        /// <summary>
        /// Starts empty, so a Reapply before any edit passes an empty string.
        /// </summary>
        private string value = string.Empty;

        public string Value
        {
            get { return this.value; }
            set { SetAndRun(ref this.value, value, filterAction); }
        }

        public SearchTextViewModel(Action<string> filterAction)
        {
            this.filterAction = filterAction;
        }

        public void Reapply()
        {
            this.filterAction(value);
        }
    }
}
