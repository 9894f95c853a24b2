/*
 * Subclass of BasePanel that adds no members or behavior of its own.
 */
using Melnotro.Views.Common;

namespace Melnotro.SimData.DocumentViews
{
    public class SimDataPanelBase : BasePanel
    {

    }
}
