/*
 * Holds virtual parameters in insertion order, hands them out by index as ISchVirtualParameter,
 * removes them by their text and asks each to recompute its position.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.VirtualParameters;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class VirtualParameters
    {
        private readonly List<SchVirtualParameter> virtualParameters = new List<SchVirtualParameter>();

        public void Add(SchVirtualParameter parameter)
        {
            virtualParameters.Add(parameter);
        }

        public void Remove(string text)
        {
            // string.Equals compares ordinally, and every matching parameter is removed,
            // duplicates included.
            virtualParameters.RemoveAll(p => string.Equals(p.GetState_Text(), text));
        }

        public void Clear()
        {
            virtualParameters.Clear();
        }

        public int GetCount()
        {
            return virtualParameters.Count;
        }

        public ISchVirtualParameter Get(int index)
        {
            // An index outside 0 to GetCount()-1 throws ArgumentOutOfRangeException.
            return virtualParameters[index];
        }

        public void RecalculatePosition()
        {
            foreach (SchVirtualParameter param in virtualParameters)
            {
                param.RecalculatePosition();
            }
        }
    }
}
