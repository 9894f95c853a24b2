/*
 * Turns BaseItemWrapper rows into export cell values. LoadData first loads the requested column
 * set through the base class and only then processes the rows. GetOptionValueByName maps each
 * column name to the wrapper property of the same name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.EventArguments;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Views {
    internal class ExportDataProvider : AbstractExportDataProvider<BaseItemWrapper> {
        public ExportDataProvider(EventHandler<DataSourceEventArgs> argEventHandlerProcessData) {
            // The handler is passed to the base class's Initialize, which sets up processing of
            // the data.
            Initialize(argEventHandlerProcessData);
        }

        public async Task LoadData(IList<string> argColumns, IList<BaseItemWrapper> source) {
            // The columns are loaded and awaited before the rows are processed, because rows are
            // processed against the loaded columns.
            await LoadData(argColumns);
            ProcessData(source);
        }

        /// <summary>
        /// Names must match exactly, case included, so "revisionid" does not match. Any unknown
        /// column gives an empty string instead of an error.
        /// </summary>
        protected override string GetOptionValueByName(BaseItemWrapper component, string columnName) {
            // Actual code for value at this cell position that correspond to the column

            if(String.Equals(columnName, "RevisionID", StringComparison.CurrentCulture)) {
                return component.RevisionID;
            }
            else if(String.Equals(columnName, "HRID", StringComparison.CurrentCulture)) {
                return component.HRID;
            }
            else if(String.Equals(columnName, "State", StringComparison.CurrentCulture)) {
                return component.State;
            }
            else if(String.Equals(columnName, "Description", StringComparison.CurrentCulture)) {
                return component.Description;
            }
            else if(String.Equals(columnName, "Comment", StringComparison.CurrentCulture)) {
                return component.Comment;
            }
            else if(String.Equals(columnName, "Note", StringComparison.CurrentCulture)) {
                return component.Note;
            }
            else {
                return String.Empty;
            }
        }
    }
}
