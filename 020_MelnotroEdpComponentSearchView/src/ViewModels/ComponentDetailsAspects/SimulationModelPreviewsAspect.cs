/*
 * Expandable "Model" section showing the simulation model text of the component the provider
 * reports. The text is read from a local file located by the component's source path and name. The
 * read runs synchronously inside LoadModelText and is wrapped in a completed task. ModelText's
 * setter also raises a notification for CurrentComponentDesignItemId, which is set during the
 * read, so both refresh together. Null or empty text is shown as a fixed "not available" message.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.Search.Common.X2.SimModelSupport;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class SimulationModelPreviewsAspect : ExpandableAspectBase
    {
        public override string Header => "Model";

        private string modelText;

        public string ModelText
        {
            get
            {
                return !String.IsNullOrEmpty(modelText) ? modelText : "Model text is not available";
            }
            private set
            {
                this.modelText = value;
                this.OnPropertyChanged(nameof(ModelText));
                this.OnPropertyChanged(nameof(CurrentComponentDesignItemId));
            }
        }


        /// <summary>
        /// Holds the component's Name. It keeps its previous value when no component is selected.
        /// </summary>
        public string CurrentComponentDesignItemId { get; private set; }

        public SimulationModelPreviewsAspect(ISelectedComponentsProvider provider) : base(provider)
        {

        }

        protected override async Task UpdateInternalAsync()
        {
            ModelText = await LoadModelText();
        }

        private Task<string> LoadModelText()
        {
            var currentComponent = GetSelectedComponent();

            if(currentComponent != null)
            {
                var modelContent = SimModelFile.ReadLocalSimModelContent(currentComponent.Component.FullSourcePath, currentComponent.Component.Name);
                // Assigned before ModelText is set, so the notification raised by ModelText's
                // setter carries the new value.
                CurrentComponentDesignItemId = currentComponent.Component.Name;
                return Task.FromResult(modelContent);
            }

            // An empty result makes the ModelText getter return the "not available" message.
            return Task.FromResult(string.Empty);
        }
    }
}
