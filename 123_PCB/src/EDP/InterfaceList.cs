/*
 * Exposes a list of objects to COM through rt_basic.IInterfaceList by forwarding each list
 * operation to an adapter built once in the constructor. The class keeps no state of its own.
 * Storage, capacity, indexing, locking and the handling of bad arguments all come from the
 * adapter. The interface's DoNotUse_ members are implemented explicitly, and each one throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;

namespace EDP
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM callers reach
    /// this object only through the interfaces it implements, here rt_basic.IInterfaceList.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class InterfaceList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// Set once by the constructor and never replaced. Each public member below calls the
        /// matching adapter method with the same arguments and returns its result unchanged.
        /// </summary>
        private readonly RT_InterfaceListAdapter.IInterfaceListAdapter adapter;

        /// <summary>
        /// Protected, so instances come only from derived classes; each instance gets its own
        /// adapter from the factory.
        /// </summary>
        protected InterfaceList()
        {
            adapter = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
        }

        #region Implementation of rt_basic.IInterfaceList
        /// <summary>
        /// Range checks on argIndex are left to the adapter; nothing in this class validates
        /// indexes or items.
        /// </summary>
        public object Get(int argIndex)
        {
            return adapter.Get(argIndex);
        }

        public int GetCapacity()
        {
            return adapter.GetCapacity();
        }

        public int GetCount()
        {
            return adapter.GetCount();
        }

        public void Put(int argIndex, object argItem)
        {
            adapter.Put(argIndex, argItem);
        }

        public void SetCapacity(int argNewCapacity)
        {
            adapter.SetCapacity(argNewCapacity);
        }

        public void SetCount(int argNewCount)
        {
            adapter.SetCount(argNewCount);
        }

        public void Clear()
        {
            adapter.Clear();
        }

        public void Delete(int argIndex)
        {
            adapter.Delete(argIndex);
        }

        public void Exchange(int argIndex1, int argIndex2)
        {
            adapter.Exchange(argIndex1, argIndex2);
        }

        public object First()
        {
            return adapter.First();
        }

        public int IndexOf(object argItem)
        {
            return adapter.IndexOf(argItem);
        }

        public int Add(object argItem)
        {
            return adapter.Add(argItem);
        }

        public void Insert(int argIndex, object argItem)
        {
            adapter.Insert(argIndex, argItem);
        }

        public object Last()
        {
            return adapter.Last();
        }

        public int Remove(object argItem)
        {
            return adapter.Remove(argItem);
        }

        /// <summary>
        /// Lock and Unlock only forward to the adapter; nothing here tracks whether a lock is held,
        /// so pairing them is up to the caller.
        /// </summary>
        public void Lock()
        {
            adapter.Lock();
        }

        public void Unlock()
        {
            adapter.Unlock();
        }

        /// <summary>
        /// Explicit implementations are reachable only through an rt_basic.IInterfaceList
        /// reference. This member and each DoNotUse_ member after it take no arguments and throw
        /// NotSupportedException when called.
        /// </summary>
        void rt_basic.IInterfaceList.DoNotUse_Get_0()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_GetCapacity_1()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_GetCount_2()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Put_3()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_SetCapacity_4()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_SetCount_5()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Clear_6()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Delete_7()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Exchange_8()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_First_9()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_IndexOf_10()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Add_11()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Insert_12()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Last_13()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Remove_14()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Lock_15()
        {
            throw new NotSupportedException();
        }

        void rt_basic.IInterfaceList.DoNotUse_Unlock_16()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
