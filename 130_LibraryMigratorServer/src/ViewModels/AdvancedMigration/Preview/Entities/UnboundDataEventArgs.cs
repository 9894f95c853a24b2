/*
 * Wraps a grid's unbound-column data event with the entity and field it concerns, forwarding the
 * get/set flags and the value to the underlying event arguments.
 */
using DevExpress.Xpf.Grid;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    public class UnboundDataEventArgs
    {
        internal GridColumnDataEventArgs OriginalEventArgs { get; set; }

        public EntityBaseViewModel Entity { get; set; }
        
        public string FieldName { get; set; }

        public bool IsGetData => OriginalEventArgs.IsGetData;

        public bool IsSetData => OriginalEventArgs.IsSetData;

        public object Value
        {
            get { return OriginalEventArgs.Value; }
            set { OriginalEventArgs.Value = value; }
        }
    }
}
