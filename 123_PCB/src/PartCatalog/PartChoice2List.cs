/*
 * Exposes a list of part choices to COM by pairing the EDP.InterfaceList storage with
 * IPartChoice2List. GetPartChoice reads an entry through the inherited Get and casts it with as.
 * An entry that is not an IPartChoice2 therefore comes back as null rather than raising a cast
 * exception.
 */
using System.Runtime.InteropServices;
using RT_Catalog2;

namespace PartCatalog
{
    /// <summary>
    /// ClassInterfaceType.None limits what COM sees to the implemented interfaces, here
    /// IPartChoice2List and those of the base list.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartChoice2List : EDP.InterfaceList, IPartChoice2List
    {
        public IPartChoice2 GetPartChoice(int argI)
        {
            return Get(argI) as IPartChoice2;
        }

        /// <summary>
        /// The DoNotUse members are explicit implementations of IPartChoice2List, so they can be
        /// reached only through that interface type, and each one throws NotImplementedException
        /// when called. GetPartChoice is the accessor in this class that returns data.
        /// </summary>
        void IPartChoice2List.DoNotUse_Get_0() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_GetCapacity_1() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_GetCount_2() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Put_3() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_SetCapacity_4() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_SetCount_5() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Clear_6() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Delete_7() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Exchange_8() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_First_9() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_IndexOf_10() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Add_11() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Insert_12() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Last_13() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Remove_14() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Lock_15() { throw new System.NotImplementedException(); }
        void IPartChoice2List.DoNotUse_Unlock_16() { throw new System.NotImplementedException(); }
    }
}
