/*
 * Holds a name, a value and a unit that cannot change after construction. COM callers read them
 * through the IItemParameter getters, which are implemented explicitly and so are reached only
 * through the interface.
 */
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ItemParameter : IItemParameter
    {
        public string Name { get; }
        public string Value { get; }
        public string Unit { get; }

        public ItemParameter(string name, string value, string unit)
        {
            Name = name;
            Value = value;
            Unit = unit;
        }

        string IItemParameter.GetState_Name() => Name;

        string IItemParameter.GetState_Value() => Value;

        string IItemParameter.GetState_Unit() => Unit;
    }
}
