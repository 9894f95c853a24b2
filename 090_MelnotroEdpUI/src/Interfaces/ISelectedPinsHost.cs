/*
 * Exposes the observable collection of selected pin names kept by a host.
 */
using Melnotro.Controls.Wpf;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Melnotro.Edp.UI.Interfaces
{
    public interface ISelectedPinsHost
    {
        ObservableCollectionEx<string> SelectedPins { get; }
    }
}
