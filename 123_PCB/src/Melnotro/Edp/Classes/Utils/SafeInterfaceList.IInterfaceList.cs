using rt_basic;

namespace Melnotro.Edp.Classes.Utils {
    /// <summary>
    /// The inherited rt_basic.IInterfaceList members, which reach the same list as the
    /// ISafeInterfaceList ones.
    /// </summary>
    public partial class SafeInterfaceList {
        object IInterfaceList.Get(int argIndex) => Get_ISafeInterfaceList(argIndex);
        int IInterfaceList.GetCapacity() => GetCapacity_ISafeInterfaceList();
        int IInterfaceList.GetCount() => GetCount_ISafeInterfaceList();
        void IInterfaceList.Put(int argIndex, object argItem) => Put_ISafeInterfaceList(argIndex, argItem);
        void IInterfaceList.SetCapacity(int argNewCapacity) => SetCapacity_ISafeInterfaceList(argNewCapacity);
        void IInterfaceList.SetCount(int argNewCount) => SetCount_ISafeInterfaceList(argNewCount);
        void IInterfaceList.Clear() => Clear_ISafeInterfaceList();
        void IInterfaceList.Delete(int argIndex) => Delete_ISafeInterfaceList(argIndex);
        void IInterfaceList.Exchange(int argIndex1, int argIndex2) => Exchange_ISafeInterfaceList(argIndex1, argIndex2);
        object IInterfaceList.First() => First_ISafeInterfaceList();
        int IInterfaceList.IndexOf(object argItem) => IndexOf_ISafeInterfaceList(argItem);
        int IInterfaceList.Add(object argItem) => Add_ISafeInterfaceList(argItem);
        void IInterfaceList.Insert(int argIndex, object argItem) => Insert_ISafeInterfaceList(argIndex, argItem);
        object IInterfaceList.Last() => Last_ISafeInterfaceList();
        int IInterfaceList.Remove(object argItem) => Remove_ISafeInterfaceList(argItem);
        void IInterfaceList.Lock() => Lock_ISafeInterfaceList();
        void IInterfaceList.Unlock() => Unlock_ISafeInterfaceList();
    }
}
