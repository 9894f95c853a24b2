/*
 * Backs the dialog that names a BOM column and sets its alias, either for a new column or for an
 * existing one passed in. Name is checked through IDataErrorInfo by CheckColumnName against the
 * BOM's parameter-name uniqueness rule, and ApplyTo renames the target and copies the alias.
 */
using System;
using System.ComponentModel;
using Melnotro.ActiveBOM.Server.Columns;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using BomParameterBasedColumn = Melnotro.ActiveBOM.Server.Columns.BomParameterBasedColumn;
namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class ColumnNamesViewModel : DialogViewModelBase, IDataErrorInfo
    {
        private readonly BillOfMaterials bom;
        private readonly BomColumn existingColumn;

        public ColumnNamesViewModel(BillOfMaterials bom, BomColumn existingColumn = null)
        {
            this.bom = bom;
            this.existingColumn = existingColumn;
            // With no existing column the fields stay at their defaults, so Name is null and
            // editable. For an existing column, only custom columns may be renamed, and a
            // parameter-based column starts from its parameter name rather than its header.
            if (existingColumn != null)
            {
                NameIsReadonly = !existingColumn.IsCustomColumn;
                Name = (existingColumn as BomParameterBasedColumn)?.ParameterName ?? existingColumn.Header;
                Alias = existingColumn.Alias;
            }
        }

        public override string Title => "Enter Column Properties";

        private string name;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                Set(ref name, value);
            }
        }

        public bool NameIsReadonly { get; set; }
        public string Alias { get; set; }

        public void ApplyTo(BomColumn target)
        {
            // Rename runs before the alias is set, and both values are taken exactly as entered,
            // without trimming.
            target.Rename(Name);
            target.Alias = Alias;
        }

        internal static bool CheckColumnName(BillOfMaterials bom, BomColumn existingColumn, string name, out string message)
        {
            message = null;
            // Keeping the column's current parameter name is allowed even though uniqueness would
            // otherwise reject it. This check runs before the empty-name check, so it applies to
            // any non-null name equal to that parameter.
            if (name != null && name == (existingColumn as BomParameterBasedColumn)?.ParameterName)
            {
                return true; //self assignment is ok;
            }
            // Example: for a column whose parameter is "Value", the name "Value" passes above, "
            // " fails here, and the name of any other existing parameter fails the uniqueness
            // check below.
            if (String.IsNullOrWhiteSpace(name))
            {
                message = "Column name must not be empty.";
            }
            else if (!bom.ParameterNameUniqueness.IsSatisfiedFor(name))
            {
                message = "Columns name must be unique.";
                return false;
            }
            return message == null;
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (columnName == nameof(Name))
                {
                    string reason;
                    if (CheckColumnName(bom, existingColumn, Name, out reason))
                    {
                        return null;
                    }
                    return reason;
                }
                return null;
            }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                // Alias has no rule in the indexer, so the result is the Name error or null.
                IDataErrorInfo self = this;
                return self[nameof(Name)] ?? self[nameof(Alias)];
            }
        }
    }
}
