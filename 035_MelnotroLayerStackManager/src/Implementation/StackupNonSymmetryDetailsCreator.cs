/*
 * Builds a six-column DataTable listing layer symmetry mismatches, with one row for each error
 * that stackInfo.GetLayerSymmetryErrors yields. Each row holds the mismatching property, the
 * substack display name, and the name and value of each of the two layers. An absent layer shows
 * as "No layer". A missing value falls back to the layer's type display name, which stays null
 * when the layer is absent too.
 */
using System.Data;
using Melnotro.ExtensibleLibraries.Types;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public static class StackupNonSymmetryDetailsCreator
    {
        /// <summary>
        /// These indexes must match the order in which the columns are added in Create.
        /// </summary>
        private const int PropertyColumnIndex = 0;
        private const int StackColumnIndex = 1;
        private const int Layer1NameColumnIndex = 2;
        private const int Layer1ValueColumnIndex = 3;
        private const int Layer2NameColumnIndex = 4;
        private const int Layer2ValueColumnIndex = 5;

        private const string TableName = "Layer stack symmetry mismatches:";
        private const string PropertyColumnName = "Property";
        private const string StackColumnName = "Substack";
        private const string Layer1NameColumnName = "Layer1";
        private const string Layer1ValueColumnName = "Value1";
        private const string Layer2NameColumnName = "Layer2";
        private const string Layer2ValueColumnName = "Value2";

        public static DataTable Create(IStackupDocumentInternal document, ILayerStackInfo stackInfo)
        {
            var table = new DataTable(TableName);

            // The order of these calls fixes the column positions that the index constants refer
            // to.
            table.Columns.Add(PropertyColumnName);
            table.Columns.Add(StackColumnName);
            table.Columns.Add(Layer1NameColumnName);
            table.Columns.Add(Layer1ValueColumnName);
            table.Columns.Add(Layer2NameColumnName);
            table.Columns.Add(Layer2ValueColumnName);

            foreach (var error in stackInfo.GetLayerSymmetryErrors())
            {
                var row = table.NewRow();

                // With no property but both layers present, the mismatch is in layer type. With
                // neither, the property cell stays empty.
                if (error.Property != null)
                {
                    row[PropertyColumnIndex] = error.Property.ActualDisplayName;
                }
                else if (error.Layer1 != null && error.Layer2 != null)
                {
                    row[PropertyColumnIndex] = "Type";
                }

                // The substack name comes from the document's StackupInfoService, keyed by the
                // error's stack id.
                row[StackColumnIndex] = document.StackupInfoService.GetLayerStackDisplayName(error.Stack.Id, false);
                if (error.Layer1 != null)
                {
                    row[Layer1NameColumnIndex] = error.Layer1.DisplayName;
                }
                else
                {
                    row[Layer1NameColumnIndex] = "No layer";
                }
                // Value cells are addressed by column name, while the other cells use the index
                // constants; both point at the same columns.
                if (error.Value1 != null)
                {
                    row[Layer1ValueColumnName] = error.Value1;
                }
                else
                {
                    // Both null-conditional steps allow a missing layer or a layer without a type,
                    // in which case the cell is set to null.
                    row[Layer1ValueColumnName] = error.Layer1?.Type?.ActualDisplayName;
                }
                if (error.Layer2 != null)
                {
                    row[Layer2NameColumnIndex] = error.Layer2.DisplayName;
                }
                else
                {
                    row[Layer2NameColumnIndex] = "No layer";
                }
                if (error.Value2 != null)
                {
                    row[Layer2ValueColumnName] = error.Value2;
                }
                else
                {
                    row[Layer2ValueColumnName] = error.Layer2?.Type?.ActualDisplayName;
                }

                // A row built by NewRow is not part of the table until it is added here.
                table.Rows.Add(row);
            }

            return table;
        }
    }
}
