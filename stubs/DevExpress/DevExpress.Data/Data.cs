// Stand-in for DevExpress.Data (DevExpress.Data namespace): sort order, unbound column types and column info.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; }
        public PropertyDescriptor PropertyDescriptor { get; }
    }
}
