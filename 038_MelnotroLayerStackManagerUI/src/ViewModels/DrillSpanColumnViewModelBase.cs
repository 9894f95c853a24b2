/*
 * Common base for the drill span grid's columns: each column carries a fixed DrillSpanColumnType,
 * which the main view model compares when matching columns, and a header that subclasses set.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public abstract class DrillSpanColumnViewModelBase : DocumentViewChildViewModelBase
    {
        public DrillSpanColumnViewModelBase(DocumentViewChildViewModelBase parentViewModel, DrillSpanColumnType columnType)
            : base(parentViewModel)
        {
            ColumnType = columnType;
        }


        public DrillSpanColumnType ColumnType { get; }

        public abstract string Header { get; protected set; }
    }
}
