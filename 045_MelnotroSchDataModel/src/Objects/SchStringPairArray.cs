/*
 * A growable list of string pairs backed by a List; items are appended in order and read back by
 * zero-based index.
 */
using System.Collections.Generic;
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchStringPairArray : ISchStringPairArray
    {
        /// <summary>
        /// An index outside 0 to GetCount()-1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public ISchStringPair GetItem(int argIndex)
        {
            return list[argIndex];
        }

        public int GetCount()
        {
            return list.Count;
        }

        public void AddItem(ISchStringPair item)
        {
            list.Add(item);
        }

        private readonly List<ISchStringPair> list = new List<ISchStringPair>();
    }
}
