using System.Collections.Generic;
using System.Linq;
using System;

namespace VaultExplorer.Common.Classes
{
    /// <summary>A host interface list the explorer fills itself (selections handed back to the host).</summary>
    public class InterfaceListDxp : IInterfaceList
    {
        private readonly List<object> items = new List<object>();

        public object Get(int argIndex) => items[argIndex];
        public int GetCapacity() => items.Capacity;
        public int GetCount() => items.Count;
        public void Put(int argIndex, object argItem) => items[argIndex] = argItem;
        public void SetCapacity(int argNewCapacity) => items.Capacity = Math.Max(argNewCapacity, items.Count);
        public void SetCount(int argNewCount)
        {
            if (argNewCount < items.Count) items.RemoveRange(argNewCount, items.Count - argNewCount);
            while (items.Count < argNewCount) items.Add(null);
        }
        public void Clear() => items.Clear();
        public void Delete(int argIndex) => items.RemoveAt(argIndex);
        public void Exchange(int argIndex1, int argIndex2)
        {
            var item = items[argIndex1];
            items[argIndex1] = items[argIndex2];
            items[argIndex2] = item;
        }
        public object First() => items.FirstOrDefault();
        public int IndexOf(object argItem) => items.IndexOf(argItem);
        public int Add(object argItem)
        {
            items.Add(argItem);
            return items.Count - 1;
        }
        public void Insert(int argIndex, object argItem) => items.Insert(argIndex, argItem);
        public object Last() => items.LastOrDefault();
        public int Remove(object argItem)
        {
            var index = items.IndexOf(argItem);
            if (index >= 0) items.RemoveAt(index);
            return index;
        }
        public void Lock() { }
        public void Unlock() { }
        void IInterfaceList.DoNotUse_Add_11() { }
        void IInterfaceList.DoNotUse_Clear_6() { }
        void IInterfaceList.DoNotUse_Delete_7() { }
        void IInterfaceList.DoNotUse_Exchange_8() { }
        void IInterfaceList.DoNotUse_First_9() { }
        void IInterfaceList.DoNotUse_GetCapacity_1() { }
        void IInterfaceList.DoNotUse_GetCount_2() { }
        void IInterfaceList.DoNotUse_Get_0() { }
        void IInterfaceList.DoNotUse_IndexOf_10() { }
        void IInterfaceList.DoNotUse_Insert_12() { }
        void IInterfaceList.DoNotUse_Last_13() { }
        void IInterfaceList.DoNotUse_Lock_15() { }
        void IInterfaceList.DoNotUse_Put_3() { }
        void IInterfaceList.DoNotUse_Remove_14() { }
        void IInterfaceList.DoNotUse_SetCapacity_4() { }
        void IInterfaceList.DoNotUse_SetCount_5() { }
        void IInterfaceList.DoNotUse_Unlock_16() { }
    }
}

namespace VaultExplorer.Common.Utils
{
    using VaultExplorer.Common.Classes;

    public static class InterfaceListExtensions
    {
        /// <summary>The host objects the selector picks from the rows (nulls skipped), as a host list.</summary>
        public static InterfaceListDxp CreateInterfaceListDxp<T>(this IEnumerable<T> source, Func<T, object> selector)
        {
            var list = new InterfaceListDxp();
            foreach (var value in source.Select(selector).Where(v => v != null))
            {
                list.Add(value);
            }
            return list;
        }

        /// <summary>The list's items in order (items not of type T skipped).</summary>
        public static IEnumerable<T> AsEnumerable<T>(this IInterfaceList list)
        {
            for (int index = 0; list != null && index < list.GetCount(); index++)
            {
                if (list.Get(index) is T item)
                {
                    yield return item;
                }
            }
        }

        public static ILookup<string, IULB_ItemRevision> ConvertToLookup(this IInterfaceList list, Func<IULB_ItemRevision, string> key)
        {
            return list.AsEnumerable<IULB_ItemRevision>().ToLookup(key, StringComparer.OrdinalIgnoreCase);
        }

        public static ILookup<string, IULB_LifeCycleStateChange> ConvertToLookup(this IInterfaceList list, Func<IULB_LifeCycleStateChange, string> key)
        {
            return list.AsEnumerable<IULB_LifeCycleStateChange>().ToLookup(key, StringComparer.OrdinalIgnoreCase);
        }
    }
}
