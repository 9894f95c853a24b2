// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Data): the grid's data provider.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;

namespace DevExpress.Xpf.Data
{
    public interface IDataProviderOwner
    {
        IList Rows { get; }
    }

    public abstract class DataProviderBase
    {
        protected DataProviderBase(IDataProviderOwner owner) { Owner = owner; }

        protected IDataProviderOwner Owner { get; }

        /// <summary>The list the rows come from.</summary>
        public IList ListSource => Owner.Rows;
    }

    /// <summary>Describes the columns of the rows from the property descriptors of the first row.</summary>
    public class GridDataProvider : DataProviderBase
    {
        public GridDataProvider(IDataProviderOwner owner) : base(owner) { }

        public List<DataColumnInfo> Columns { get; } = new List<DataColumnInfo>();

        public virtual void RePopulateColumns()
        {
            Columns.Clear();
            object first = ListSource.Cast<object>().FirstOrDefault();
            if (first == null) return;
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(first))
                Columns.Add(new DataColumnInfo(descriptor));
        }
    }
}
