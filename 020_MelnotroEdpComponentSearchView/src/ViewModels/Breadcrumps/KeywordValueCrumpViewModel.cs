/*
 * The keyword breadcrumb. Cancelling it clears the search box and reapplies the filters. Clicking
 * it puts this crumb's text back into the search box and focuses the box.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    public class KeywordValueCrumpViewModel : CrumpValueViewModel
    {
        private readonly BreadcrumpsCommandsExecutor commandsExecutor;

        public KeywordValueCrumpViewModel(string value, BreadcrumpsCommandsExecutor commandsExecutor) : base(value)
        {
            this.commandsExecutor = commandsExecutor;
        }

        protected override void CancelExecute()
        {
            commandsExecutor.ResetKeyword();
        }

        protected override void ClickExecute()
        {
            commandsExecutor.FocusOnSearchbox(this);
        }
    }
}
