/*
 * Minimal view model wrapping one ILayer for the layer properties group; it carries only the
 * layer's id and a view id derived from it.
 */
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerPropertiesViewModel : DocumentViewChildViewModelBase
    {
        public const string CViewId = "LayerProperties";
        /// <summary>
        /// Example: a null id gives "LayerProperties.(Null)"; otherwise the id's string form
        /// follows "LayerProperties.".
        /// </summary>
        public static string GetViewId(LayerId? layerId) => layerId.HasValue ? $"{CViewId}.{layerId}" : $"{CViewId}.(Null)";

        public override string ViewId => GetViewId(this.SourceLayer.LayerId);

        public LayerPropertiesViewModel(DocumentViewChildViewModelBase documentChildViewModel, ILayer layer)
            : base(documentChildViewModel)
        {
            this.SourceLayer = layer;
        }

        private ILayer SourceLayer { get; }
        public LayerId LayerId => this.SourceLayer.LayerId;
    }
}
