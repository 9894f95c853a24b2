using System.Collections.ObjectModel;

namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>A collection of items that the views bind to and follow.</summary>
    public class ItemCollection<T> : ObservableCollection<T>
    {
    }
}
