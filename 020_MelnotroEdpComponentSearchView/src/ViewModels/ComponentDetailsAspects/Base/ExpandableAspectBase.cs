/*
 * An aspect with a header whose content loads only while it is expanded. The selection is
 * refreshed on every update, even while collapsed. Setting IsExpanded hands UpdateAsync to
 * SetAndRunTask together with the new value. New instances start collapsed.
 */
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base
{
    public abstract class ExpandableAspectBase : AspectBase
    {
        private bool isExpanded;

        public abstract string Header { get; }
        public bool IsExpanded
        {
            get { return isExpanded; }
            set { SetAndRunTask(ref isExpanded, value, UpdateAsync); }
        }

        /// <summary>
        /// Expandable aspects never have a mode selection, so null is passed.
        /// </summary>
        protected ExpandableAspectBase(ISelectedComponentsProvider provider) : base(provider, null)
        {
            this.isExpanded = false;
        }

        public override Task UpdateAsync()
        {
            if (!IsAvailable) return Task.FromResult(false);

            UpdateSelection();
            // While collapsed, only the selection is kept current and no content is loaded.
            if (!IsExpanded) return Task.FromResult(false);

            return UpdateInternalAsync();
        }

       public string GetAspectTypeName()
        {
            return this.GetType().Name;
        }
    }
}
