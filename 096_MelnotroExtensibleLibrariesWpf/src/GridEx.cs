using Melnotro.Controls.Wpf;
using DevExpress.Data;
using DevExpress.Xpf.Data;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class GridEx : Grid
    {
        protected override DataProviderBase CreateDataProvider()
        {
            return new DataProviderEx(this);
        }
    }

    //workaround for https://documentation.devexpress.com/CoreLibraries/6456/Release-Notes-v15-2/15_2-Data-Windows-Presentation-Foundation-and-ASP-NET-Controls
    // TypeCode func uses propertyType field that can only be set on PropertyDescriptor creation, which we do not control...
    // so we use an ugly reflection hack in order to address that
    internal class DataProviderEx : GridDataProvider
    {
        public DataProviderEx(IDataProviderOwner owner) : base(owner) { }

        /// <summary>
        /// After columns are rebuilt, each descriptor's private property type is forced to object
        /// through reflection, because that type can only be set when the descriptor is created.
        /// </summary>
        public override void RePopulateColumns()
        {
            base.RePopulateColumns();

            foreach (DataColumnInfo column in Columns)
            {
                var pdOwner = column.PropertyDescriptor;
                var field = pdOwner.GetType().GetField("propertyType", BindingFlags.Instance | BindingFlags.NonPublic);
                // If the descriptor type has no such field, the column keeps its declared type and
                // nothing fails.
                if (field != null)
                {
                    field.SetValue(pdOwner, typeof(object));
                }
            }
        }
    }
}
