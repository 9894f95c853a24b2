/*
 * Declares the WPF ComponentResourceKey values under which the layer grid's row styles, column and
 * cell templates and layer brushes are looked up. Every key pairs typeof(LayerGrid) with a string
 * id, so WPF searches the theme resource dictionaries of the assembly that defines LayerGrid. A
 * XAML entry and code that use the same type and id resolve to the same resource. Each field is
 * static readonly, so it is created once and shared by every grid.
 */
using System.Windows;

namespace Melnotro.LayerStackManager.UI.Controls
{
    public static class LayerGridResourceKeys
    {
        #region Styles

        /// <summary>
        /// Each id string equals its field name, but lookups match on the type and the string, not
        /// the field. Changing a string without changing the matching XAML key stops that key from
        /// finding its resource.
        /// </summary>
        public static readonly ComponentResourceKey LayerRowHeight = new ComponentResourceKey(typeof (LayerGrid), "LayerRowHeight");
        public static readonly ComponentResourceKey LayerGridRowStyle = new ComponentResourceKey(typeof (LayerGrid), "LayerGridRowStyle");

        #endregion Styles

        #region Columns

        /// <summary>
        /// These are column template keys. Because matching depends only on typeof(LayerGrid) and
        /// the string, a field can be moved or renamed and existing dictionary entries still match.
        /// </summary>
        public static readonly ComponentResourceKey DefaultColumnTemplate = new ComponentResourceKey(typeof (LayerGrid), "DefaultColumnTemplate");
        public static readonly ComponentResourceKey DefaultReadOnlyColumnTemplate = new ComponentResourceKey(typeof (LayerGrid), "DefaultReadOnlyColumnTemplate");
        public static readonly ComponentResourceKey HasOverallErrorsColumnTemplate = new ComponentResourceKey(typeof (LayerGrid), "HasOverallErrorsColumnTemplate");
        public static readonly ComponentResourceKey IsEnabledColumnTemplate = new ComponentResourceKey(typeof (LayerGrid), "IsEnabledColumnTemplate");
        public static readonly ComponentResourceKey WeightColumnTemplate = new ComponentResourceKey(typeof (LayerGrid), "WeightColumnTemplate");

        #endregion Columns

        #region Cells

        public static readonly ComponentResourceKey HasOverallErrorsCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "HasOverallErrorsCellTemplate");
        public static readonly ComponentResourceKey IsEnabledCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "IsEnabledCellTemplate");
        public static readonly ComponentResourceKey LayerTypeCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "LayerTypeCellTemplate");

        /// <summary>
        /// Read-only counterparts of the IsEnabled and LayerType cell keys above. They are separate
        /// ids, so each needs its own resource entry in the dictionary.
        /// </summary>
        public static readonly ComponentResourceKey IsEnabledReadOnlyCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "IsEnabledReadOnlyCellTemplate");
        public static readonly ComponentResourceKey LayerTypeReadOnlyCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "LayerTypeReadOnlyCellTemplate");

        public static readonly ComponentResourceKey WeightCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "WeightCellTemplate");
        public static readonly ComponentResourceKey SurfaceFinishMaterialCellTemplate = new ComponentResourceKey(typeof(LayerGrid), "SurfaceFinishMaterialCellTemplate");
        /// <summary>
        /// Sits under Cells although it is named as a brush. Regions only group declarations and
        /// have no effect on how the key is resolved.
        /// </summary>
        public static readonly ComponentResourceKey DefaultLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "DefaultLayerBrush");

        #endregion Cells

        #region Brushes

        /// <summary>
        /// There is one brush key per layer kind named in the field. Each is an independent id, so
        /// the key itself does not fall back to DefaultLayerBrush when its brush is absent from the
        /// dictionary.
        /// </summary>
        public static readonly ComponentResourceKey OverlayLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "OverlayLayerBrush");
        public static readonly ComponentResourceKey SolderMaskLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "SolderMaskLayerBrush");
        public static readonly ComponentResourceKey SurfaceFinishLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "SurfaceFinishLayerBrush");
        public static readonly ComponentResourceKey ElectricLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "ElectricLayerBrush");
        public static readonly ComponentResourceKey IsolationLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "IsolationLayerBrush");
        public static readonly ComponentResourceKey PrepregLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "PrepregLayerBrush");
        public static readonly ComponentResourceKey CoreLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "CoreLayerBrush");
        public static readonly ComponentResourceKey AdhesiveLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "AdhesiveLayerBrush");
        public static readonly ComponentResourceKey PlatingLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "PlatingLayerBrush");
        public static readonly ComponentResourceKey StiffenerLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "StiffenerLayerBrush");
        public static readonly ComponentResourceKey MiscLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "MiscLayerBrush");
        public static readonly ComponentResourceKey MarkingLayerBrush = new ComponentResourceKey(typeof(LayerGrid), "MarkingLayerBrush");


        #endregion Brushes
    }
}
