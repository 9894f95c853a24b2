/*
 * Wraps a List of data objects. Get and Update check bounds and return null or do nothing when the
 * index is out of range, while Delete and Insert rely on List's own checks and throw on a bad
 * index.
 */
using System.Collections.Generic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataObjectList : ISchDataObjectList
    {
        private List<ISchDataObject> list;

        public SchDataObjectList()
        {
            this.list = new List<ISchDataObject>();
        }

        public void Add(ISchDataObject argObject)
        {
            this.list.Add(argObject);
        }

        public void Clear()
        {
            this.list.Clear();
        }

        public int Count()
        {
            return this.list.Count;
        }

        public void Delete(int argIndex)
        {
            this.list.RemoveAt(argIndex);
        }

        /// <summary>
        /// An index of -1 or Count returns null rather than throwing.
        /// </summary>
        public ISchDataObject Get(int argIndex)
        {
            if (argIndex < 0 || argIndex >= this.list.Count)
            {
                return null;
            }

            return this.list[argIndex];
        }

        public int IndexOf(ISchDataObject argObject)
        {
            return this.list.IndexOf(argObject);
        }

        public void Insert(int argIndex, ISchDataObject argObject)
        {
            this.list.Insert(argIndex, argObject);
        }

        /// <summary>
        /// An out-of-range index is ignored silently and nothing is added.
        /// </summary>
        public void Update(int argIndex, ISchDataObject argObject)
        {
            if (argIndex >= 0 && argIndex < this.list.Count)
            {
                this.list[argIndex] = argObject;
            }
        }
    }
}
