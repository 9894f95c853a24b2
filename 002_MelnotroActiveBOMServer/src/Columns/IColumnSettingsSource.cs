/*
 * Supplies per-column visibility and a per-item attention level for BOM display.
 */
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.SupplyChain.Views;

namespace Melnotro.ActiveBOM.Server.Columns
{
    public interface IColumnSettingsSource
    {
        bool GetVisible(BomColumn column);
        AttentionLevel GetAttentionLevel(BomItem bomItem);
    }
}
