/*
 * Positions for inserting a new item: either end, or beside the current selection.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap.TestReset
{
    enum NewItemInsert
    {
        AtStart,
        AtEnd,
        BeforeSelectedItem,
        AfterSelectedItem
    }
}
