/*
 * Implements both list interfaces over a List<object>, with indexed get, put, insert, delete and
 * resize operations. The static GetItems reads any ISafeInterfaceList through its count and index
 * methods and keeps only entries of the requested type. AssignOr merges graphical objects from
 * another list, adding only those not already present. The DoNotUse_ members are empty explicit
 * implementations. Lock and Unlock wrap a Mutex that is created on first lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using rt_basic;
using RT_SafeInterfaceList;
using SCHInterfaces;

namespace Melnotro.Edp.Classes.Utils {
    public partial class SafeInterfaceList : ISafeInterfaceList, IInterfaceList {
        /// <summary>
        /// Holds the caller's list object itself, not a copy, so changes through this wrapper
        /// appear in the list that was passed in.
        /// </summary>
        private readonly List<object> objectList;
        private Mutex mutex;

        public SafeInterfaceList(List<object> objectList) {
            this.objectList = objectList ?? new List<object>();
        }

        /// <summary>
        /// Evaluated lazily, so the count is read when enumeration starts; null entries and entries
        /// that are not T are skipped.
        /// </summary>
        public static IEnumerable<T> GetItems<T>(ISafeInterfaceList list) {
            var count = list.GetCount_ISafeInterfaceList();
            for (var i = 0; i < count; i++)
                if (list.Get_ISafeInterfaceList(i) is T o)
                    yield return o;
        }

        public void AssignOr(ISafeInterfaceList sourceList) {
            // When the source is this same type, its backing list is read directly; otherwise its
            // graphical objects are copied out through the interface methods.
            if (sourceList is SafeInterfaceList list) {
                AssignOr(list.objectList.OfType<IGraphicalObject>());
            } else {
                var co = new List<IGraphicalObject>();

                var count = sourceList.GetCount_ISafeInterfaceList();
                for (var i = 0; i < count; i++) {
                    if (sourceList.Get_ISafeInterfaceList(i) is IGraphicalObject co2)
                        co.Add(co2);
                }

                AssignOr(co);
            }
        }

        private void AssignOr(IEnumerable<IGraphicalObject> source) {
            // The set holds only the objects present before the merge, so repeats inside the
            // source are not filtered: [A] merged with [A,B,B] gives [A,B,B]. Entries that are not
            // graphical objects are left in place.
            var tmp = new HashSet<IGraphicalObject>(objectList.OfType<IGraphicalObject>());

            foreach (var obj in source) {
                if (!tmp.Contains(obj))
                    objectList.Add(obj);
            }
        }

        /// <summary>
        /// Empty placeholders for interface slots; they do nothing when called.
        /// </summary>
        void IInterfaceList.DoNotUse_Get_0() { }
        void ISafeInterfaceList.DoNotUse_GetCapacity_1() { }
        void ISafeInterfaceList.DoNotUse_GetCount_2() { }
        void ISafeInterfaceList.DoNotUse_Put_3() { }
        void ISafeInterfaceList.DoNotUse_SetCapacity_4() { }
        void ISafeInterfaceList.DoNotUse_SetCount_5() { }
        void ISafeInterfaceList.DoNotUse_Clear_6() { }
        void ISafeInterfaceList.DoNotUse_Delete_7() { }
        void ISafeInterfaceList.DoNotUse_Exchange_8() { }
        void ISafeInterfaceList.DoNotUse_First_9() { }
        void ISafeInterfaceList.DoNotUse_IndexOf_10() { }
        void ISafeInterfaceList.DoNotUse_Add_11() { }
        void ISafeInterfaceList.DoNotUse_Insert_12() { }
        void ISafeInterfaceList.DoNotUse_Last_13() { }
        void ISafeInterfaceList.DoNotUse_Remove_14() { }
        void ISafeInterfaceList.DoNotUse_Lock_15() { }
        void ISafeInterfaceList.DoNotUse_Unlock_16() { }

        public object Get_ISafeInterfaceList(int argIndex) {
            return objectList[argIndex];
        }

        public int GetCapacity_ISafeInterfaceList() {
            return objectList.Capacity;
        }

        public int GetCount_ISafeInterfaceList() {
            return objectList.Count;
        }

        public void Put_ISafeInterfaceList(int argIndex, object argItem) {
            objectList[argIndex] = argItem;
        }

        /// <summary>
        /// List&lt;T&gt; throws ArgumentOutOfRangeException if the new capacity is below the
        /// current count.
        /// </summary>
        public void SetCapacity_ISafeInterfaceList(int argNewCapacity) {
            objectList.Capacity = argNewCapacity;
        }

        /// <summary>
        /// Growing pads the list with nulls and shrinking trims the tail: count 3 set to 5 appends
        /// two nulls, and 5 set to 2 removes indexes 2 to 4.
        /// </summary>
        public void SetCount_ISafeInterfaceList(int argNewCount) {
            var oldSize = objectList.Count;

            if (argNewCount < oldSize) {
                objectList.RemoveRange(argNewCount, oldSize - argNewCount);
            } else if (argNewCount > oldSize) {
                if (argNewCount > objectList.Capacity)
                    objectList.Capacity = argNewCount;
                objectList.AddRange(Enumerable.Repeat<object>(null, argNewCount - oldSize));
            }
        }

        public void Clear_ISafeInterfaceList() {
            objectList.Clear();
        }

        public void Delete_ISafeInterfaceList(int argIndex) {
            objectList.RemoveAt(argIndex);
        }

        public void Exchange_ISafeInterfaceList(int argIndex1, int argIndex2) {
            var tempObj = objectList[argIndex1];
            objectList[argIndex1] = objectList[argIndex2];
            objectList[argIndex2] = tempObj;
        }

        /// <summary>
        /// An empty list makes this throw ArgumentOutOfRangeException, while Last below uses LINQ
        /// Last and throws InvalidOperationException instead.
        /// </summary>
        public object First_ISafeInterfaceList() {
            return objectList[0];
        }

        public int IndexOf_ISafeInterfaceList(object argItem) {
            return objectList.IndexOf(argItem);
        }

        public int Add_ISafeInterfaceList(object argItem) {
            objectList.Add(argItem);
            return objectList.Count - 1; // Return the index of the added item.
        }

        public void Insert_ISafeInterfaceList(int argIndex, object argItem) {
            objectList.Insert(argIndex, argItem);
        }

        public object Last_ISafeInterfaceList() {
            return objectList.Last();
        }

        /// <summary>
        /// Only the first matching entry is removed; the result is its former index, or -1 when the
        /// item is absent.
        /// </summary>
        public int Remove_ISafeInterfaceList(object argItem) {
            var index = objectList.IndexOf(argItem);
            if (index == -1)
                return -1;

            objectList.RemoveAt(index);
            return index;
        }

        public void Lock_ISafeInterfaceList() {
            // Lock the list to ensure thread safety
            if (mutex == null)
                mutex = new Mutex();
            // A Mutex is owned by the thread that acquired it, so Unlock must run on that same
            // thread. The same thread may lock again, and each lock needs its own Unlock.
            mutex.WaitOne();
        }

        public void Unlock_ISafeInterfaceList() {
            // Unlock the list to allow other threads to access it
            mutex?.ReleaseMutex();
        }

        void ISafeInterfaceList.DoNotUse_Get_0() { }
        void IInterfaceList.DoNotUse_GetCapacity_1() { }
        void IInterfaceList.DoNotUse_GetCount_2() { }
        void IInterfaceList.DoNotUse_Put_3() { }
        void IInterfaceList.DoNotUse_SetCapacity_4() { }
        void IInterfaceList.DoNotUse_SetCount_5() { }
        void IInterfaceList.DoNotUse_Clear_6() { }
        void IInterfaceList.DoNotUse_Delete_7() { }
        void IInterfaceList.DoNotUse_Exchange_8() { }
        void IInterfaceList.DoNotUse_First_9() { }
        void IInterfaceList.DoNotUse_IndexOf_10() { }
        void IInterfaceList.DoNotUse_Add_11() { }
        void IInterfaceList.DoNotUse_Insert_12() { }
        void IInterfaceList.DoNotUse_Last_13() { }
        void IInterfaceList.DoNotUse_Remove_14() { }
        void IInterfaceList.DoNotUse_Lock_15() { }
        void IInterfaceList.DoNotUse_Unlock_16() { }
    }
}
