/*
 * Empty panel base deriving from BasePanel with no members of its own.
 */
using Melnotro.Views.Common;

namespace Melnotro.PCB.Common.DocumentViews
{
    public class PcbCommonPanelBase : BasePanel
    {
        public PcbCommonPanelBase()
        {
        }
    }
}
