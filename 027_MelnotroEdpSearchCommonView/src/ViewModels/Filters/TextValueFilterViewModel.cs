/*
 * A filter value typed as free text, whose selected state follows whether the text is non-blank. A
 * selection change raises an optional named event through the event manager. As a text box
 * controller it raises focus and select-all events for the view to act on, and a breadcrumb click
 * hands the current text to subscribers.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Controls;
using Melnotro.Edp.Search.Common.View.Services;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters
{
    public class TextValueFilterViewModel : FilterValueViewModel, ITextBoxController
    {
        private readonly string valueChangeEventId;

        public string Text
        {
            get { return this.text; }
            set
            {
                SetAndNotifyChangedProperties(ref text, value, nameof(Text), nameof(BreadcrumpText));
                // Selection is derived on every set: null, empty or whitespace text deselects the
                // value, and any other text selects it.
                this.IsSelected = !string.IsNullOrWhiteSpace(this.text);
            }
        }
        private string text;

        public TextValueFilterViewModel(IEventManager eventManager, FilterValue value, string valueChangeEventId = "")
            : base(eventManager, value)
        {
            this.valueChangeEventId = valueChangeEventId;
        }

        /// <summary>
        /// The value has no fixed label; the text entered is shown through BreadcrumpText instead.
        /// </summary>
        public override string DisplayValue => string.Empty;

        public override string BreadcrumpText => this.Text;

        protected override void BreadCrumpClickExecute()
        {
            this.BreadCrumpClicked?.Invoke(this.text);
        }

        protected override Task OnSelectionChangedAsync()
        {
            // Without an event id the selection change completes at once with a finished task and
            // raises nothing.
            return string.IsNullOrEmpty(this.valueChangeEventId)
                ? Task.FromResult(true)
                : this.EventManager.RaiseEvent(this.valueChangeEventId);
        }

        public event Action<string> BreadCrumpClicked;

        public void FocusOnSearchText()
        {
            this.FocusRequested?.Invoke();
        }

        public void SelectAllSearchText()
        {
            this.SelectAllRequested?.Invoke();
        }

        public event Action FocusRequested;

        public event Action SelectAllRequested;
    }
}
