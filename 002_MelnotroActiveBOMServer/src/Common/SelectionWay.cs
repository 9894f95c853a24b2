/*
 * How a selection happened: explicit selection or context menu activation.
 */
namespace Melnotro.ActiveBOM.Server.Common
{
    public enum SelectionWay
    {
        ExplicitSelection,
        ContextMenuActivation,
    }
}
