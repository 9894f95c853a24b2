/*
 * Holds a read-only name and type taken once from an OtherModel preview for display; a null
 * preview throws when its members are read.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class OtherModelViewModel : NotifyPropertyChangedBase
    {
        public OtherModelViewModel(OtherModel preview)
        {
            Name = preview.Name;
            Type = preview.Type;
        }

        public string Name { get; }

        public OtherModelType Type { get; }
    }
}
