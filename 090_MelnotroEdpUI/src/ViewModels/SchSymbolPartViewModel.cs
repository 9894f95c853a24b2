/*
 * Exposes one symbol part's name and index for display, and ToString returns the name so plain
 * text views show it.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.UI.Controls;

namespace Melnotro.Edp.UI.ViewModels
{
    public class SchSymbolPartViewModel : NotifyPropertyChangedBase
    {
        public SchSymbolPartViewModel(SchPartInfo model)
        {
            PartInfo = model;
        }

        public SchPartInfo PartInfo { get; }

        public string Name => PartInfo.PartName;

        public int PartIndex => PartInfo.PartIndex;

        public override string ToString()
        {
            return Name;
        }
    }
}
