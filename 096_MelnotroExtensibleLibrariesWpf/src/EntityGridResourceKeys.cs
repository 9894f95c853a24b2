/*
 * Static keys that name the column and cell templates for EntityGrid.
 */
using System.Windows;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    /// <summary>
    /// Each key is a ComponentResourceKey built from the EntityGrid type and the field's own name.
    /// A theme resource dictionary can define a template under such a key, and XAML can refer to it
    /// with x:Static. Two keys are equal when both the type and the name match, so a key created
    /// elsewhere with the same pair finds the same resource.
    /// </summary>
    public static class EntityGridResourceKeys
    {
        /// <summary>
        /// The keys come in groups: column templates for editable and read-only columns, templates
        /// for the row number and source name columns, an empty cell template, and one cell
        /// template per value kind (text, bool, date, color, dim value, entity value, enum, CLR
        /// enum). Each value kind also has a read-only counterpart. A new key is only useful once a
        /// resource is defined under it.
        /// </summary>
        public static readonly ComponentResourceKey
            DefaultColumnTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DefaultColumnTemplate)),
            DefaultReadOnlyColumnTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DefaultReadOnlyColumnTemplate)),

            RowNumberColumnTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(RowNumberColumnTemplate)),
            SourceNameColumnTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(SourceNameColumnTemplate)),

            EmptyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(EmptyCellTemplate)),

            TextCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(TextCellTemplate)),
            BoolCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(BoolCellTemplate)),
            DateCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DateCellTemplate)),
            ColorCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(ColorCellTemplate)),
            DimValueCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DimValueCellTemplate)),
            EntityValueCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(EntityValueCellTemplate)),
            EnumCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(EnumCellTemplate)),
            ClrEnumCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(ClrEnumCellTemplate)),

            TextReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(TextReadOnlyCellTemplate)),
            BoolReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(BoolReadOnlyCellTemplate)),
            DateReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DateReadOnlyCellTemplate)),
            ColorReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(ColorReadOnlyCellTemplate)),
            DimValueReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(DimValueReadOnlyCellTemplate)),
            EntityValueReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(EntityValueReadOnlyCellTemplate)),
            EnumReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(EnumReadOnlyCellTemplate)),
            ClrEnumReadOnlyCellTemplate = new ComponentResourceKey(typeof(EntityGrid), nameof(ClrEnumReadOnlyCellTemplate));
    }
}
