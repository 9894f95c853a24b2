using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    public partial class BaseLayerStackEntityAdapter
    {
        /// <summary>Whether the entity is about a stack of the document (one is selected).</summary>
        public bool IsLayerStackSelected => SelectedStack != null;

        private partial class LayerStackAdapter
        {
            private bool? libraryCompliance;

            public Guid? TemplateId => layerStack.TemplateId;

            /// <summary>Taken from the stack until it is overridden, like the name.</summary>
            public bool LibraryCompliance
            {
                get { return libraryCompliance ?? layerStack.LibraryCompliance; }
                set { libraryCompliance = value; }
            }
        }

        private partial class StackupAdapter
        {
            public IReadOnlyHashedList<Guid, IBranchData> Branches => stackup.Branches
                .AsGeneralizedReadOnlyHashedList<Guid, IBranch, IBranchData>();

            public IReadOnlyHashedList<Guid, ILayerStackData> StackTemplates => stackup.StackTemplates
                .AsGeneralizedReadOnlyHashedList<Guid, ILayerStack, ILayerStackData>();
        }
    }
}
