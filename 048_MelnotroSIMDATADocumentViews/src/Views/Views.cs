// Stand-in: the XAML view of the sim data panel is not in the code base; this plain panel takes
// its place (the view model is its DataContext).
namespace Melnotro.SimData.DocumentViews.Views
{
    public class SimDataPanelView : System.Windows.Controls.UserControl
    {
    }
}
