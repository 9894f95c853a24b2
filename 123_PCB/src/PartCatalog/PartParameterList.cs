/*
 * Exposes a list of part parameters to COM by combining EDP.InterfaceList storage with
 * IPartParameterList. Typed access comes from GetPartParameter. This mirrors PartChoice2List but
 * yields IPartParameter items.
 */
using System.Runtime.InteropServices;
using RT_Catalog2;
namespace PartCatalog
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartParameterList : EDP.InterfaceList, IPartParameterList
    {
        /// <summary>
        /// The entry comes from the inherited Get and is cast with as, so an item that is not an
        /// IPartParameter is returned as null instead of throwing.
        /// </summary>
        public IPartParameter GetPartParameter(int argI)
        {
            return Get(argI) as IPartParameter;
        }

        /// <summary>
        /// Each DoNotUse member is an explicit IPartParameterList implementation, so it is callable
        /// only through that interface, where it throws NotImplementedException. GetPartParameter
        /// is the member of this class that returns an item.
        /// </summary>
        void IPartParameterList.DoNotUse_Get_0() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_GetCapacity_1() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_GetCount_2() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Put_3() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_SetCapacity_4() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_SetCount_5() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Clear_6() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Delete_7() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Exchange_8() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_First_9() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_IndexOf_10() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Add_11() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Insert_12() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Last_13() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Remove_14() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Lock_15() { throw new System.NotImplementedException(); }
        void IPartParameterList.DoNotUse_Unlock_16() { throw new System.NotImplementedException(); }
    }
}
