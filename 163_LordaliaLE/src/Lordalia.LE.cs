/*
 * Connects .NET handlers to the COM connection point of a source object that is passed to the
 * constructor as an IConnectionPointContainer. Each add_ method subscribes one handler: it creates
 * a sink helper, advises it on the connection point, keeps the returned cookie on the helper and
 * appends the helper to a list that all event kinds share. Each remove_ method scans that list for
 * the first helper whose field for its own event equals the handler, unadvises that helper and
 * drops it from the list. The connection point is looked up lazily by Init on the first
 * subscription. It is released, and the list is discarded, when the last helper of any event kind
 * is removed, so the next subscription looks it up again. Every add_ and remove_ method holds the
 * instance lock while it works, so the list, the cookies and the connection point always change
 * together.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _ZDG_DEAppEvents_EventProvider : _ZDG_DEAppEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and never reassigned. Init queries it each time the provider
        /// needs a connection point, which happens on the first subscription and again after every
        /// full release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds every active sink helper of every event kind, one entry for each successful
        /// subscription. It is null before the first subscription and after the last removal. Its
        /// count before a removal decides whether the connection point is kept or released.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// A null value means no connection is held. Init sets this field and a remove_ method
        /// clears it when the last helper goes. Each add_ method tests it to decide whether Init
        /// must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for one outgoing interface and starts a new, empty helper
        /// list. Only add_ methods call it, and only while the connection point is null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The 16 bytes are turned into the interface identifier by the Guid(byte[])
            // constructor. That identifier is what FindConnectionPoint uses to choose the
            // connection point.
            System.Guid tmp = new System.Guid(new byte[] {
                        225,
                        6,
                        244,
                        117,
                        22,
                        34,
                        211,
                        17,
                        167,
                        51,
                        0,
                        160,
                        201,
                        110,
                        79,
                        152});
            // A failing lookup raises an exception before either field is assigned. The connection
            // point therefore stays null, and the next add_ call tries the lookup again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = pCP;
            // The list is replaced only while the connection point is null. With the code shown,
            // that happens only when no helpers are listed, so the new list discards no live
            // subscription.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one handler to DRCEnd. While holding the instance lock it makes sure a
        /// connection point exists, creates a helper for this handler, advises it and records it in
        /// the shared list. Every other add_ method follows these same steps and differs only in
        /// which delegate field of the helper it fills.
        /// </summary>
        public void add_DRCEnd(_ZDG_DEAppEvents_DRCEndEventHandler value)
        {
            // Locking on the instance serializes every add_ and remove_ method, so the connection
            // point, the list and the cookies always change together. The finally block releases
            // the lock even when Init or Advise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means nothing has been subscribed yet, or the last
                // helper was removed and the connection point released. In either case Init looks
                // the connection point up again and starts a fresh list.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Each handler gets its own Advise call and its own cookie. Three DRCEnd handlers
                // therefore make three separate connections, and the source delivers the event to
                // each sink.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                // Unadvise accepts only this cookie, so the cookie is kept on the helper for the
                // matching remove_ call.
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_DRCEndDelegate = value;
                // The helper joins the list only after Advise has returned. If Advise throws,
                // nothing is added, and remove_ never meets a helper whose cookie was not issued.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one DRCEnd handler. It scans the shared list from the front for the first
        /// helper whose DRCEnd field equals the handler, unadvises that helper's cookie and drops
        /// it from the list. If that helper was the last one of any event kind, the connection
        /// point is released too. Every other remove_ method follows these steps on its own field.
        /// </summary>
        public void remove_DRCEnd(_ZDG_DEAppEvents_DRCEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The list is null before the first subscription and after the last helper was
                // removed. In that state the call does nothing and raises no error.
                if ((m_aEventSinkHelpers != null))
                {
                    // The count is read once, before the scan. Every match ends the loop right
                    // after RemoveAt, so the shrinking list never shifts an index that is still to
                    // be visited.
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Delegate Equals compares the target and the method, so a handler
                            // built again from the same method on the same object still matches.
                            // Helpers that belong to other events have a null DRCEnd field and are
                            // skipped.
                            if (((tmp.m_DRCEndDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DRCEndDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The helper leaves the list before Unadvise runs. If Unadvise
                                // throws, the list no longer references the helper, and the
                                // exception passes out through the finally block.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // tmp_Count is the list size before RemoveAt and counts helpers of
                                // every event kind. With one DRCEnd helper and one Click helper it
                                // is 2, so the connection point stays for the Click helper.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Reached only when this was the last helper. The runtime callable
                                // wrapper's reference is released and both fields are cleared, so
                                // the next add_ call runs Init and looks the connection point up
                                // again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            // Reached only when there is no match. If no helper holds an equal
                            // handler, the loop ends after tmp_Count steps and leaves everything
                            // as it was.
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeSheetClose handler. This method sets only the BeforeSheetClose field
        /// on the helper it creates, so only remove_BeforeSheetClose can later match that helper
        /// and detach it.
        /// </summary>
        public void add_BeforeSheetClose(_ZDG_DEAppEvents_BeforeSheetCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The delegate is stored after Advise, so the helper is already connected when
                // this field is filled. Both steps run while the instance lock is held.
                tmp.m_BeforeSheetCloseDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the earliest-added helper whose BeforeSheetClose field equals the handler. If
        /// the same handler was added twice, one call ends one of the two connections and the other
        /// stays active.
        /// </summary>
        public void remove_BeforeSheetClose(_ZDG_DEAppEvents_BeforeSheetCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_BeforeSheetCloseDelegate != null) 
                                        && ((System.Boolean)(tmp.m_BeforeSheetCloseDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Example: the list holds one BeforeSheetClose helper and one
                                // DragOver helper, so tmp_Count is 2. Removing the
                                // BeforeSheetClose handler unadvises it and stops here, and the
                                // connection point stays for the DragOver helper.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeSheetUpdate handler. Adding the same handler twice creates two
        /// helpers with two cookies, so the source calls the handler once per subscription.
        /// </summary>
        public void add_BeforeSheetUpdate(_ZDG_DEAppEvents_BeforeSheetUpdateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // After an earlier removal of the last helper, both fields are null. This check
                // then sends the first new subscription back through Init to obtain the connection
                // point again.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_BeforeSheetUpdateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one BeforeSheetUpdate handler. When nothing matches, the loop runs through all
        /// tmp_Count entries and returns without touching the list or the connection point.
        /// </summary>
        public void remove_BeforeSheetUpdate(_ZDG_DEAppEvents_BeforeSheetUpdateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_BeforeSheetUpdateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_BeforeSheetUpdateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise receives the cookie that Advise returned for this
                                // helper. It ends exactly that connection and leaves every other
                                // helper's connection in place.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Sch_DataChange handler through its own helper. Sch_DataChange and
        /// SchDataChange are separate events with separate helper fields, so each needs its own
        /// add_ and remove_ call.
        /// </summary>
        public void add_Sch_DataChange(_ZDG_DEAppEvents_Sch_DataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // A failing Advise surfaces as an exception. The finally block still releases the
                // lock, and because the list Add comes later, the half-built helper is simply
                // dropped.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_Sch_DataChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Sch_DataChange handler. The scan starts at index 0, so with equal handlers
        /// at indexes 1 and 3, the one at index 1 is removed.
        /// </summary>
        public void remove_Sch_DataChange(_ZDG_DEAppEvents_Sch_DataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_Sch_DataChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_Sch_DataChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Reached only when tmp_Count was 1, meaning the list held just
                                // this helper. After RemoveAt the list is empty, so the connection
                                // point is released and the list discarded rather than kept empty.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Sch_CircuitChange handler. The lock is taken before the Init check, so two
        /// threads subscribing at once cannot both see a null connection point and both run Init.
        /// </summary>
        public void add_Sch_CircuitChange(_ZDG_DEAppEvents_Sch_CircuitChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Each call opens a new connection. The source sees one sink per subscribed
                // handler, not one sink shared by the whole provider.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_Sch_CircuitChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Sch_CircuitChange handler. It holds the same lock as every add_ method, so
        /// the list cannot grow while it is being scanned.
        /// </summary>
        public void remove_Sch_CircuitChange(_ZDG_DEAppEvents_Sch_CircuitChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // A helper created by another event's add_ method has a null
                            // Sch_CircuitChange field. The null check stops the Equals call on
                            // such a helper.
                            if (((tmp.m_Sch_CircuitChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_Sch_CircuitChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Sch_SymbolChange handler. The cookie on the helper and the helper's place
        /// in the list together let remove_Sch_SymbolChange end this connection later.
        /// </summary>
        public void add_Sch_SymbolChange(_ZDG_DEAppEvents_Sch_SymbolChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The handler reference is kept on the helper. remove_Sch_SymbolChange compares
                // against this field with Equals.
                tmp.m_Sch_SymbolChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Sch_SymbolChange handler. If it is called before any subscription, the list
        /// is still null and the method returns at once.
        /// </summary>
        public void remove_Sch_SymbolChange(_ZDG_DEAppEvents_Sch_SymbolChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_Sch_SymbolChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_Sch_SymbolChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // Trace with three helpers, where the matching
                                    // Sch_SymbolChange helper is at index 2. i runs 0, 1, 2, and
                                    // the match is removed and unadvised. tmp_Count is 3, so the
                                    // loop stops here with two helpers still listed.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SchDataChange handler. This is a different event from Sch_DataChange, and
        /// this method stores into m_SchDataChangeDelegate.
        /// </summary>
        public void add_SchDataChange(_ZDG_DEAppEvents_SchDataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Init also replaces the list. That is harmless here, because the connection
                    // point is null only while no helpers are listed.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SchDataChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SchDataChange handler by matching m_SchDataChangeDelegate. A handler
        /// subscribed through add_Sch_DataChange is not found here.
        /// </summary>
        public void remove_SchDataChange(_ZDG_DEAppEvents_SchDataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SchDataChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SchDataChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // The field is cleared right after the release, so later calls
                                // cannot reach the released wrapper through m_ConnectionPoint.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SchCircuitChange handler. It uses the same lock, lazy lookup, Advise and
        /// list steps as the other add_ methods.
        /// </summary>
        public void add_SchCircuitChange(_ZDG_DEAppEvents_SchCircuitChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                // The cookie is stored before the helper joins the list. Every listed helper
                // therefore already carries its cookie when another thread next takes the lock.
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SchCircuitChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SchCircuitChange handler. The loop is a do-while, so the 0 &lt; tmp_Count
        /// check in front of it keeps an empty list from being read at index 0. An empty list is
        /// left behind when Advise fails right after Init.
        /// </summary>
        public void remove_SchCircuitChange(_ZDG_DEAppEvents_SchCircuitChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SchCircuitChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SchCircuitChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // Other helpers remain, and they were advised on this same
                                    // connection point. So the connection point is kept and the
                                    // method simply ends.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SchSymbolChange handler. If Init runs and Advise then throws, the
        /// connection point and an empty list stay in place, and the next add_ call reuses them
        /// without another lookup.
        /// </summary>
        public void add_SchSymbolChange(_ZDG_DEAppEvents_SchSymbolChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // This method assigns only this field on the new helper. That is what ties the
                // helper to the SchSymbolChange event during the removal scan.
                tmp.m_SchSymbolChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SchSymbolChange handler. An empty but non-null list, left when Advise
        /// failed right after Init, is skipped by the count check.
        /// </summary>
        public void remove_SchSymbolChange(_ZDG_DEAppEvents_SchSymbolChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SchSymbolChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SchSymbolChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The cast above recovers the helper from the untyped ArrayList
                                // entry. Unadvise then uses the cookie kept on that helper.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a ReferenceInitValueChange handler. A null value is still advised and listed,
        /// and it sits in a helper whose field is null.
        /// </summary>
        public void add_ReferenceInitValueChange(_ZDG_DEAppEvents_ReferenceInitValueChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // If value is null, this field stays null. The removal scan skips null fields, so
                // it never matches this helper.
                tmp.m_ReferenceInitValueChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one ReferenceInitValueChange handler. Passing null finds nothing, because the
        /// scan requires a non-null field before it calls Equals.
        /// </summary>
        public void remove_ReferenceInitValueChange(_ZDG_DEAppEvents_ReferenceInitValueChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_ReferenceInitValueChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_ReferenceInitValueChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Example: a single ReferenceInitValueChange subscription gives
                                // tmp_Count 1. Removing it empties the list, releases the
                                // connection point and clears both fields.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeDRC handler. All add_ methods share one connection point, so this
        /// helper is advised on the same connection point as the helpers of every other event kind.
        /// </summary>
        public void add_BeforeDRC(_ZDG_DEAppEvents_BeforeDRCEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // The helper itself is the sink object handed to Advise. The out cookie identifies
                // the connection that results.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_BeforeDRCDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one BeforeDRC handler. Only one helper is removed per call, even when several
        /// hold equal handlers.
        /// </summary>
        public void remove_BeforeDRC(_ZDG_DEAppEvents_BeforeDRCEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_BeforeDRCDelegate != null) 
                                        && ((System.Boolean)(tmp.m_BeforeDRCDelegate.Equals(value)))))
                            {
                                // RemoveAt shifts later entries down by one. This is safe only
                                // because the loop ends right after this without reading index i
                                // again.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DragEnter handler. The list Add is the last step, so an exception from
        /// Advise leaves the list without the new helper.
        /// </summary>
        public void add_DragEnter(_ZDG_DEAppEvents_DragEnterEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The check runs inside the lock. Outside it, two callers could both see null and
                // both run Init, and the second Init would replace the first caller's new list.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_DragEnterDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DragEnter handler. The method returns nothing, so callers cannot tell
        /// whether a handler was found.
        /// </summary>
        public void remove_DragEnter(_ZDG_DEAppEvents_DragEnterEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DragEnterDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DragEnterDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Reached only when the match was the only listed helper.
                                // Comparing tmp_Count with 1 works without rereading Count because
                                // RemoveAt took away exactly one entry.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DragOver handler. Ten DragOver subscriptions give ten list entries and ten
        /// sinks advised on the one connection point.
        /// </summary>
        public void add_DragOver(_ZDG_DEAppEvents_DragOverEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // This field is filled after the cookie, so the helper carries both its connection
                // key and its handler before it becomes visible in the list.
                tmp.m_DragOverDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DragOver handler, searching from index 0. Among equal handlers,
        /// subscriptions are therefore undone in the order they were made.
        /// </summary>
        public void remove_DragOver(_ZDG_DEAppEvents_DragOverEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // The first operand of the && guards the second, so Equals is only
                            // called on a non-null field.
                            if (((tmp.m_DragOverDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DragOverDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DragLeave handler through a new helper. The finally block pairs
        /// Monitor.Exit with the Enter above on every path, including exceptions.
        /// </summary>
        public void add_DragLeave(_ZDG_DEAppEvents_DragLeaveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // This marks the helper as a DragLeave helper for the removal scan, which checks
                // only this field.
                tmp.m_DragLeaveDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DragLeave handler. The list, the count and the connection point are read
        /// and changed under the instance lock throughout.
        /// </summary>
        public void remove_DragLeave(_ZDG_DEAppEvents_DragLeaveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DragLeaveDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DragLeaveDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // Example: helpers for DragLeave, Drop and Click give
                                    // tmp_Count 3. Removing DragLeave stops here, and the other
                                    // two helpers stay advised.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Drop handler. Nothing prevents duplicates, so a caller that subscribes
        /// twice must also remove twice to end both connections.
        /// </summary>
        public void add_Drop(_ZDG_DEAppEvents_DropEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // Stored so that remove_Drop can compare it with Equals.
                tmp.m_DropDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Drop handler. If Unadvise throws after RemoveAt, the helper is already gone
        /// from the list, and the exception reaches the caller after the lock is released.
        /// </summary>
        public void remove_Drop(_ZDG_DEAppEvents_DropEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DropDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DropDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // The list is cleared as well as the connection point. This lets
                                // the null-list check at the top of every remove_ method return
                                // early until the next add_ call.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a VGateDbChange handler in the shared scheme: take the lock, run Init if
        /// needed, advise a new helper, keep its cookie and handler, then append it to the list.
        /// </summary>
        public void add_VGateDbChange(_ZDG_DEAppEvents_VGateDbChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // The source may call into the helper as soon as Advise returns, which is before
                // the delegate field below is set.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_VGateDbChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one VGateDbChange handler by a linear scan. The work grows with the number of
        /// helpers of all event kinds, not just VGateDbChange.
        /// </summary>
        public void remove_VGateDbChange(_ZDG_DEAppEvents_VGateDbChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_VGateDbChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_VGateDbChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Ends the connection for this one helper only. Helpers for other
                                // handlers keep their own cookies and stay connected.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a LcdbPathRscChange handler. Its helper shares the list with all other
        /// events, so its presence alone keeps the connection point alive.
        /// </summary>
        public void add_LcdbPathRscChange(_ZDG_DEAppEvents_LcdbPathRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Runs only when no connection point is held. The container stored by the
                    // constructor is queried again each time.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_LcdbPathRscChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one LcdbPathRscChange handler, removing at most one helper per call.
        /// </summary>
        public void remove_LcdbPathRscChange(_ZDG_DEAppEvents_LcdbPathRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_LcdbPathRscChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_LcdbPathRscChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // A tmp_Count greater than 1 means at least one other helper
                                    // remains after this RemoveAt, so the connection point stays.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SchDataPropChange handler through its own helper and cookie.
        /// </summary>
        public void add_SchDataPropChange(_ZDG_DEAppEvents_SchDataPropChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Advise takes the helper as the sink and returns the cookie through tmp_cookie.
                // Initializing tmp_cookie with default(int) satisfies definite assignment before
                // the out call.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SchDataPropChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SchDataPropChange handler. The cast of each ArrayList entry relies on every
        /// add_ method storing only helpers of this one type.
        /// </summary>
        public void remove_SchDataPropChange(_ZDG_DEAppEvents_SchDataPropChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SchDataPropChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SchDataPropChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // The release happens while the lock is held, so no add_ call can
                                // reuse the wrapper between the release and the clearing of the
                                // field.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SchLargeDataChange handler. Callers get no cookie back, so removal must go
        /// through remove_SchLargeDataChange with an equal handler.
        /// </summary>
        public void add_SchLargeDataChange(_ZDG_DEAppEvents_SchLargeDataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The handler is kept on the helper so the removal scan can match it.
                tmp.m_SchLargeDataChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SchLargeDataChange handler. A handler that was never added is simply not
        /// found, and nothing changes.
        /// </summary>
        public void remove_SchLargeDataChange(_ZDG_DEAppEvents_SchLargeDataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SchLargeDataChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SchLargeDataChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Worked case: one SchLargeDataChange subscription is later
                                // removed. tmp_Count is 1 and the match is at i 0; RemoveAt and
                                // Unadvise run, and the count check fails. The connection point is
                                // released and both fields become null, so a later add_Click runs
                                // Init again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a VmDataRscAdd handler. Each call appends exactly one helper, so the list
        /// length equals the number of successful subscriptions still in place.
        /// </summary>
        public void add_VmDataRscAdd(_ZDG_DEAppEvents_VmDataRscAddEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // Only the VmDataRscAdd field is set by this method, which keeps
                // remove_VmDataRscAdd from matching helpers of the other resource events.
                tmp.m_VmDataRscAddDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one VmDataRscAdd handler. Helpers for VmDataRscChange and VmDataRscRemove are
        /// separate and are not touched.
        /// </summary>
        public void remove_VmDataRscAdd(_ZDG_DEAppEvents_VmDataRscAddEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_VmDataRscAddDelegate != null) 
                                        && ((System.Boolean)(tmp.m_VmDataRscAddDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise is called while the lock is still held, so no add_ call
                                // can interleave between dropping the helper and ending its
                                // connection.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a VmDataRscChange handler by the shared add_ steps, under the instance lock.
        /// </summary>
        public void add_VmDataRscChange(_ZDG_DEAppEvents_VmDataRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Init runs here at most once per connected period, because it sets
                    // m_ConnectionPoint before this method reaches Advise.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_VmDataRscChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one VmDataRscChange handler. The first helper with an equal VmDataRscChange
        /// field is the one removed.
        /// </summary>
        public void remove_VmDataRscChange(_ZDG_DEAppEvents_VmDataRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // The count is fixed before the scan, so the loop bound does not follow later
                    // changes to the list.
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_VmDataRscChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_VmDataRscChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a VmDataRscRemove handler. The new helper is advised and listed even if an
        /// equal handler is already subscribed.
        /// </summary>
        public void add_VmDataRscRemove(_ZDG_DEAppEvents_VmDataRscRemoveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // A failing Advise leaves tmp_cookie unused and the helper unlisted, and the
                // exception goes to the caller.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_VmDataRscRemoveDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one VmDataRscRemove handler by comparing only the VmDataRscRemove field of each
        /// helper.
        /// </summary>
        public void remove_VmDataRscRemove(_ZDG_DEAppEvents_VmDataRscRemoveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // For a helper whose VmDataRscRemove field is null, the check stops at
                            // the null test. No Equals call is made and the loop moves on.
                            if (((tmp.m_VmDataRscRemoveDelegate != null) 
                                        && ((System.Boolean)(tmp.m_VmDataRscRemoveDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an EditSheetStart handler in the same way as every other add_ method.
        /// </summary>
        public void add_EditSheetStart(_ZDG_DEAppEvents_EditSheetStartEventHandler value)
        {
            // Monitor.Enter on the instance is re-entrant, so the same thread can take the lock
            // again while it already holds it.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_EditSheetStartDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one EditSheetStart handler. If it is called when the list is null, it returns
        /// at once after releasing the lock.
        /// </summary>
        public void remove_EditSheetStart(_ZDG_DEAppEvents_EditSheetStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // This null test is the only guard against running before any subscription.
                // Without it, the Count read below would throw a NullReferenceException.
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_EditSheetStartDelegate != null) 
                                        && ((System.Boolean)(tmp.m_EditSheetStartDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an EditSheetEnd handler. A later remove_EditSheetEnd with an equal delegate
        /// ends this connection.
        /// </summary>
        public void add_EditSheetEnd(_ZDG_DEAppEvents_EditSheetEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                // Setting the cookie links this helper to the connection Advise just made, and it
                // is the value remove_EditSheetEnd later passes back.
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_EditSheetEndDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one EditSheetEnd handler. Once a match is removed, the method stops scanning,
        /// whether or not other equal handlers remain.
        /// </summary>
        public void remove_EditSheetEnd(_ZDG_DEAppEvents_EditSheetEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_EditSheetEndDelegate != null) 
                                        && ((System.Boolean)(tmp.m_EditSheetEndDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // The early exit skips the release below, which only the last
                                    // remaining helper may trigger.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CircuitLockFirst handler. The lock covers the whole sequence, so the list
        /// never holds a helper without a cookie.
        /// </summary>
        public void add_CircuitLockFirst(_ZDG_DEAppEvents_CircuitLockFirstEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CircuitLockFirstDelegate = value;
                // The list grows by one entry. That entry counts toward tmp_Count in every later
                // remove_ call of any event kind.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CircuitLockFirst handler. CircuitLockFirst and CircuitLockLast use separate
        /// helper fields, so one never removes the other's handler.
        /// </summary>
        public void remove_CircuitLockFirst(_ZDG_DEAppEvents_CircuitLockFirstEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CircuitLockFirstDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CircuitLockFirstDelegate.Equals(value)))))
                            {
                                // Dropping the helper here means a failing Unadvise on the next
                                // line cannot leave the helper listed.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CircuitLockLast handler. The first subscription of any kind triggers the
        /// connection point lookup.
        /// </summary>
        public void add_CircuitLockLast(_ZDG_DEAppEvents_CircuitLockLastEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // The lookup result is kept in m_ConnectionPoint and reused by every later
                    // add_ and remove_ call until the last removal.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CircuitLockLastDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CircuitLockLast handler. It acts only on the first equal match and ignores
        /// the rest.
        /// </summary>
        public void remove_CircuitLockLast(_ZDG_DEAppEvents_CircuitLockLastEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CircuitLockLastDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CircuitLockLastDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Releasing here reduces the reference count of the runtime
                                // callable wrapper. The field is cleared on the next line, so this
                                // provider keeps no reference to it.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CircuitUnLockFirst handler. Its helper is created before Advise because the
        /// helper is the sink being advised.
        /// </summary>
        public void add_CircuitUnLockFirst(_ZDG_DEAppEvents_CircuitUnLockFirstEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // The connection point is not null here: either it was already held, or Init has
                // just set it.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CircuitUnLockFirstDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CircuitUnLockFirst handler by a front-to-back scan of the shared list.
        /// </summary>
        public void remove_CircuitUnLockFirst(_ZDG_DEAppEvents_CircuitUnLockFirstEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CircuitUnLockFirstDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CircuitUnLockFirstDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            // Advances only when the current helper does not match. Every match
                            // leaves the loop through one of the breaks instead.
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CircuitUnLockLast handler. The helper stores the handler and cookie, and
        /// the shared list stores the helper.
        /// </summary>
        public void add_CircuitUnLockLast(_ZDG_DEAppEvents_CircuitUnLockLastEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // This delegate field is the one remove_CircuitUnLockLast reads. Other removal
                // methods read their own fields and ignore this one.
                tmp.m_CircuitUnLockLastDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CircuitUnLockLast handler, and releases the connection point if this leaves
        /// no helpers at all.
        /// </summary>
        public void remove_CircuitUnLockLast(_ZDG_DEAppEvents_CircuitUnLockLastEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CircuitUnLockLastDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CircuitUnLockLastDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Example: CircuitUnLockLast and CircuitUnLockFirst are each
                                // subscribed once, giving tmp_Count 2. Removing CircuitUnLockLast
                                // keeps the connection point, and a later removal of
                                // CircuitUnLockFirst sees tmp_Count 1 and releases it.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SendProbeMsg handler. The instance itself is the lock object, so code
        /// elsewhere that locks on the same provider also waits on these calls.
        /// </summary>
        public void add_SendProbeMsg(_ZDG_DEAppEvents_SendProbeMsgEventHandler value)
        {
            // The lock is taken before the try, so the finally block runs only once the lock is
            // actually held.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SendProbeMsgDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SendProbeMsg handler. The list size is captured before the scan and decides
        /// whether the connection point survives.
        /// </summary>
        public void remove_SendProbeMsg(_ZDG_DEAppEvents_SendProbeMsgEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // Starts at the first helper. Because later helpers were added later, the
                    // oldest equal subscription is the one removed.
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SendProbeMsgDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SendProbeMsgDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CBEvent handler through a dedicated helper. The event is connected through
        /// the same connection point as all others.
        /// </summary>
        public void add_CBEvent(_ZDG_DEAppEvents_CBEventEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Advise runs on the current thread while the lock is held, so a slow Advise
                // delays every other add_ and remove_ call.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CBEventDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CBEvent handler. Equality is delegate equality, not reference identity of
        /// the delegate object.
        /// </summary>
        public void remove_CBEvent(_ZDG_DEAppEvents_CBEventEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Two distinct delegate objects for the same method and the same
                            // target compare equal here, so either one can remove the other's
                            // subscription.
                            if (((tmp.m_CBEventDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CBEventDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SendMBProbeMsg handler. This is distinct from SendProbeMsg, and its helper
        /// field is separate.
        /// </summary>
        public void add_SendMBProbeMsg(_ZDG_DEAppEvents_SendMBProbeMsgEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SendMBProbeMsgDelegate = value;
                // Appended at the end, so this subscription is found after every earlier helper in
                // the scan.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SendMBProbeMsg handler. A SendProbeMsg handler with the same target and
        /// method is not matched here, because a different field is compared.
        /// </summary>
        public void remove_SendMBProbeMsg(_ZDG_DEAppEvents_SendMBProbeMsgEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_SendMBProbeMsgDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SendMBProbeMsgDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Ends the connection with the stored cookie. The helper object
                                // itself is no longer referenced by the provider once it is out of
                                // the list.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileOpen handler. If no connection point is held yet, this call performs
        /// the lookup first.
        /// </summary>
        public void add_FileOpen(_ZDG_DEAppEvents_FileOpenEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Any exception from Init leaves the connection point null. The list stays as
                    // it was and nothing is advised.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_FileOpenDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileOpen handler, or does nothing when the handler is not listed.
        /// </summary>
        public void remove_FileOpen(_ZDG_DEAppEvents_FileOpenEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileOpenDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileOpenDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Reached with the list now empty. Releasing and clearing here
                                // avoids keeping an unused connection point open with no sinks on
                                // it.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileClose handler. A FileClose helper's subscription stays active until
        /// remove_FileClose matches it.
        /// </summary>
        public void add_FileClose(_ZDG_DEAppEvents_FileCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                // The cookie from Advise is copied onto the helper before anything else can fail
                // in this method.
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_FileCloseDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileClose handler. It begins by checking whether any subscription state
        /// exists at all.
        /// </summary>
        public void remove_FileClose(_ZDG_DEAppEvents_FileCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list also means the connection point is null, so the method returns
                // without touching either.
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileCloseDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileCloseDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileUpdate handler through the same lock, lookup, Advise and list steps.
        /// </summary>
        public void add_FileUpdate(_ZDG_DEAppEvents_FileUpdateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // Each helper created by this method carries exactly this one handler, not a
                // combined list of FileUpdate handlers.
                tmp.m_FileUpdateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileUpdate handler. With five FileUpdate subscriptions of the same handler,
        /// five calls are needed to end them all.
        /// </summary>
        public void remove_FileUpdate(_ZDG_DEAppEvents_FileUpdateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileUpdateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileUpdateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // A tmp_Count of 5 with a match means four helpers remain, so the
                                // connection point is kept.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileCreate handler. The subscription is not tied to the caller and lasts
        /// until remove_FileCreate is called.
        /// </summary>
        public void add_FileCreate(_ZDG_DEAppEvents_FileCreateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // The connection point issues the cookie. This code makes no assumption about its
                // value beyond passing it back to Unadvise.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_FileCreateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileCreate handler. The count is taken before any change to the list.
        /// </summary>
        public void remove_FileCreate(_ZDG_DEAppEvents_FileCreateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    // A non-null but empty list, left after a failing Advise, reaches here with
                    // tmp_Count 0 and skips the loop.
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileCreateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileCreateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileRename handler. The helper enters the list only once it is fully set
        /// up.
        /// </summary>
        public void add_FileRename(_ZDG_DEAppEvents_FileRenameEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_FileRenameDelegate = value;
                // After this line the helper is found by remove_FileRename and counted by every
                // remove_ method.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileRename handler by matching the FileRename field of each helper in
        /// order.
        /// </summary>
        public void remove_FileRename(_ZDG_DEAppEvents_FileRenameEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileRenameDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileRenameDelegate.Equals(value)))))
                            {
                                // Removes by index i, which is the position of the helper just
                                // found, so no second search is needed.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a FileRemove handler. The connection point lookup happens only if the
        /// provider is not connected.
        /// </summary>
        public void add_FileRemove(_ZDG_DEAppEvents_FileRemoveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // This is where the connection point is looked up again after an earlier full
                    // release.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_FileRemoveDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one FileRemove handler. If this empties the list, the provider goes back to its
        /// unconnected state.
        /// </summary>
        public void remove_FileRemove(_ZDG_DEAppEvents_FileRemoveEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_FileRemoveDelegate != null) 
                                        && ((System.Boolean)(tmp.m_FileRemoveDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Clears the connection point after releasing it. The null value
                                // is the signal that the next add_ call must run Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a SelectChange handler. The lock protects shared state that every event kind
        /// uses.
        /// </summary>
        public void add_SelectChange(_ZDG_DEAppEvents_SelectChangeEventHandler value)
        {
            // Every add_ and remove_ method locks this same object, which is how the one list and
            // one connection point stay consistent across many event kinds.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_SelectChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one SelectChange handler. It scans helpers of all event kinds, and only
        /// SelectChange helpers can match.
        /// </summary>
        public void remove_SelectChange(_ZDG_DEAppEvents_SelectChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Both parts of the test must hold: the helper must have a
                            // SelectChange handler, and that handler must equal value.
                            if (((tmp.m_SelectChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_SelectChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a ResourceChange handler. It creates a new helper even if a ResourceChange
        /// helper already exists.
        /// </summary>
        public void add_ResourceChange(_ZDG_DEAppEvents_ResourceChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // The new helper becomes one more sink on the shared connection point, alongside
                // all earlier ones.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_ResourceChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one ResourceChange handler. The helper's cookie is what ends its connection.
        /// </summary>
        public void remove_ResourceChange(_ZDG_DEAppEvents_ResourceChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_ResourceChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_ResourceChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The stored cookie is what ties this call to the connection made
                                // by add_ResourceChange.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandStart handler. The handler is held by the helper for as long as the
        /// helper stays in the list.
        /// </summary>
        public void add_CommandStart(_ZDG_DEAppEvents_CommandStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The delegate is kept on the helper, so the handler's target object stays
                // reachable while the subscription lasts.
                tmp.m_CommandStartDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandStart handler. After a successful match, the provider no longer
        /// references that helper.
        /// </summary>
        public void remove_CommandStart(_ZDG_DEAppEvents_CommandStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandStartDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandStartDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // Leaves the loop at once so the already-shifted list is not
                                    // read again at the same index.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandSuspend handler. The add_ steps are the same for all events, only
        /// the field differs.
        /// </summary>
        public void add_CommandSuspend(_ZDG_DEAppEvents_CommandSuspendEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Reached only when m_ConnectionPoint is null. Otherwise the existing
                    // connection point is reused for this helper.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CommandSuspendDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandSuspend handler. At most one Unadvise call is made per remove_ call.
        /// </summary>
        public void remove_CommandSuspend(_ZDG_DEAppEvents_CommandSuspendEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // Taken while the lock is held, so no other add_ or remove_ call can change
                    // the list between this read and the scan.
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandSuspendDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandSuspendDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandResume handler through its own Advise call.
        /// </summary>
        public void add_CommandResume(_ZDG_DEAppEvents_CommandResumeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // If the connection point refuses the sink, Advise throws. The list keeps its
                // previous length and the lock is released in finally.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CommandResumeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandResume handler. The loop visits entries in list order.
        /// </summary>
        public void remove_CommandResume(_ZDG_DEAppEvents_CommandResumeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandResumeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandResumeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Compares the pre-removal count with 1. Any value above 1 means
                                // some helper, of any event, is still listed.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandEnd handler. The subscription holds its own cookie, separate from
        /// those of CommandStart, CommandSuspend or CommandResume.
        /// </summary>
        public void add_CommandEnd(_ZDG_DEAppEvents_CommandEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CommandEndDelegate = value;
                // Adding the helper raises the list count by one, which delays the release of the
                // connection point until this helper is removed too.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandEnd handler, matching only the CommandEnd field.
        /// </summary>
        public void remove_CommandEnd(_ZDG_DEAppEvents_CommandEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            // Entries are stored as object in the ArrayList, so each one is cast
                            // back to the helper type before its fields are read.
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandEndDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandEndDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandExecStart handler. The first add_ call of any kind also pays for the
        /// connection point lookup.
        /// </summary>
        public void add_CommandExecStart(_ZDG_DEAppEvents_CommandExecStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Init also resets the list, so the helper appended below becomes its first
                    // entry.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CommandExecStartDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandExecStart handler. When the list is empty or null, no Unadvise call
        /// is made.
        /// </summary>
        public void remove_CommandExecStart(_ZDG_DEAppEvents_CommandExecStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandExecStartDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandExecStartDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Reached only for the last helper. After this the provider holds
                                // no connection point until the next subscription.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CommandExecEnd handler. The handler is reached through a helper of its own,
        /// distinct from the CommandExecStart helpers.
        /// </summary>
        public void add_CommandExecEnd(_ZDG_DEAppEvents_CommandExecEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                // Recording the cookie here is required for remove_CommandExecEnd. Without it,
                // Unadvise would have nothing to identify this connection.
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CommandExecEndDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CommandExecEnd handler. It is safe to call when nothing was ever
        /// subscribed.
        /// </summary>
        public void remove_CommandExecEnd(_ZDG_DEAppEvents_CommandExecEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null here means no subscription of any kind exists right now, either never made
                // or all removed.
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CommandExecEndDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CommandExecEndDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a TextEditStart handler. It runs the lazy lookup, Advise and list append
        /// under the lock.
        /// </summary>
        public void add_TextEditStart(_ZDG_DEAppEvents_TextEditStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // Ties this helper to TextEditStart. remove_TextEditEnd never reads this field.
                tmp.m_TextEditStartDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one TextEditStart handler, and releases the connection point if it was the only
        /// subscription left.
        /// </summary>
        public void remove_TextEditStart(_ZDG_DEAppEvents_TextEditStartEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_TextEditStartDelegate != null) 
                                        && ((System.Boolean)(tmp.m_TextEditStartDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // A list holding only this TextEditStart helper gives tmp_Count 1,
                                // so execution falls through to the release below.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a TextEditEnd handler. The helper is advised before it is listed.
        /// </summary>
        public void add_TextEditEnd(_ZDG_DEAppEvents_TextEditEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Advise may call back into the sink while it runs. The lock held here is
                // re-entrant for the same thread.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_TextEditEndDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one TextEditEnd handler by delegate equality on the TextEditEnd field.
        /// </summary>
        public void remove_TextEditEnd(_ZDG_DEAppEvents_TextEditEndEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Every list entry was put there by an add_ method, so the cast always
                            // finds a helper.
                            if (((tmp.m_TextEditEndDelegate != null) 
                                        && ((System.Boolean)(tmp.m_TextEditEndDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a PickupObject handler with a new helper, cookie and list entry.
        /// </summary>
        public void add_PickupObject(_ZDG_DEAppEvents_PickupObjectEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_PickupObjectDelegate = value;
                // Appending last means a failure at any earlier step leaves no partial entry in
                // the list.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one PickupObject handler. Its match removes exactly one helper and one
        /// connection.
        /// </summary>
        public void remove_PickupObject(_ZDG_DEAppEvents_PickupObjectEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_PickupObjectDelegate != null) 
                                        && ((System.Boolean)(tmp.m_PickupObjectDelegate.Equals(value)))))
                            {
                                // Uses the index of the match. The entries after it move down by
                                // one, and the loop stops before reading them.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DataChange handler. This is a separate event from SchDataChange and
        /// Sch_DataChange, each with its own field.
        /// </summary>
        public void add_DataChange(_ZDG_DEAppEvents_DataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Looks up the connection point only when none is held, typically on the
                    // provider's first subscription.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_DataChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DataChange handler. Helpers for the other data-change events are left
        /// alone.
        /// </summary>
        public void remove_DataChange(_ZDG_DEAppEvents_DataChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DataChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DataChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Releasing the wrapper here also drops this provider's hold on
                                // the connection point. A new one is obtained from the container
                                // on the next add_ call.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CursorEnterCanvas handler. The lock is held from before the lookup until
        /// after the append.
        /// </summary>
        public void add_CursorEnterCanvas(_ZDG_DEAppEvents_CursorEnterCanvasEventHandler value)
        {
            // The lock guards the check of m_ConnectionPoint as well as the Advise call, so the
            // two cannot be split by another thread.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CursorEnterCanvasDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CursorEnterCanvas handler. Each call ends at most one subscription.
        /// </summary>
        public void remove_CursorEnterCanvas(_ZDG_DEAppEvents_CursorEnterCanvasEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // Reads the current size once. Every helper of every event counts, not only
                    // CursorEnterCanvas helpers.
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_CursorEnterCanvasDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CursorEnterCanvasDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a CursorLeaveCanvas handler. The connection is made per handler, not per
        /// event.
        /// </summary>
        public void add_CursorLeaveCanvas(_ZDG_DEAppEvents_CursorLeaveCanvasEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Cookie and helper together identify this subscription. The helper is the sink
                // and the cookie is the connection key.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_CursorLeaveCanvasDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one CursorLeaveCanvas handler, searching the shared list in insertion order.
        /// </summary>
        public void remove_CursorLeaveCanvas(_ZDG_DEAppEvents_CursorLeaveCanvasEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Skips helpers for other events through the null test, then compares
                            // CursorLeaveCanvas handlers with Equals.
                            if (((tmp.m_CursorLeaveCanvasDelegate != null) 
                                        && ((System.Boolean)(tmp.m_CursorLeaveCanvasDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an MDIChildActivate handler. The steps match every other add_ method, and
        /// only the field name changes.
        /// </summary>
        public void add_MDIChildActivate(_ZDG_DEAppEvents_MDIChildActivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The handler is kept so that remove_MDIChildActivate can later find this helper
                // by Equals.
                tmp.m_MDIChildActivateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one MDIChildActivate handler. It stops at the first match and leaves any other
        /// equal handlers subscribed.
        /// </summary>
        public void remove_MDIChildActivate(_ZDG_DEAppEvents_MDIChildActivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_MDIChildActivateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_MDIChildActivateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Called after the helper is out of the list, with the cookie that
                                // Advise returned for it.
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an MDIChildDeactivate handler through its own helper and connection.
        /// </summary>
        public void add_MDIChildDeactivate(_ZDG_DEAppEvents_MDIChildDeactivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // After a release, this call restores the connection point and a fresh list
                    // before the helper is advised.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_MDIChildDeactivateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one MDIChildDeactivate handler. If other helpers remain, the connection point
        /// stays in place for them.
        /// </summary>
        public void remove_MDIChildDeactivate(_ZDG_DEAppEvents_MDIChildDeactivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_MDIChildDeactivateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_MDIChildDeactivateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    // Leaving here skips the release. The helpers still listed
                                    // keep using the same connection point.
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a WindowActivate handler. Nothing is returned to the caller, and the list
        /// holds the only record of the subscription.
        /// </summary>
        public void add_WindowActivate(_ZDG_DEAppEvents_WindowActivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_WindowActivateDelegate = value;
                // The list holds the helper, and the helper holds the handler and the cookie. No
                // other record of this subscription exists in the provider.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one WindowActivate handler. When the list does not exist yet, it returns
        /// without scanning.
        /// </summary>
        public void remove_WindowActivate(_ZDG_DEAppEvents_WindowActivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Checking the list rather than the connection point works because both are set
                // together by Init and cleared together by the last removal.
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_WindowActivateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_WindowActivateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a WindowDeactivate handler. Repeated subscriptions are all kept and all
        /// advised.
        /// </summary>
        public void add_WindowDeactivate(_ZDG_DEAppEvents_WindowDeactivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Each Advise here adds one more sink to the connection point, so N subscriptions
                // mean N connections.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_WindowDeactivateDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one WindowDeactivate handler. A handler that is not subscribed leaves the list
        /// and the connection point unchanged.
        /// </summary>
        public void remove_WindowDeactivate(_ZDG_DEAppEvents_WindowDeactivateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_WindowDeactivateDelegate != null) 
                                        && ((System.Boolean)(tmp.m_WindowDeactivateDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            // The index moves on only when the current helper does not match. The
                            // loop condition stops at tmp_Count.
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a WindowResize handler. The instance lock is released in finally even if the
        /// lookup fails.
        /// </summary>
        public void add_WindowResize(_ZDG_DEAppEvents_WindowResizeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // The WindowResize field is the key used by the removal scan for this helper.
                tmp.m_WindowResizeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one WindowResize handler and may release the connection point if nothing else
        /// is subscribed.
        /// </summary>
        public void remove_WindowResize(_ZDG_DEAppEvents_WindowResizeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_WindowResizeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_WindowResizeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Releasing only when the list is empty keeps the connection point
                                // alive as long as any subscription of any event exists.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Click handler. Click and DblClick are separate events, and each has its own
        /// helper field.
        /// </summary>
        public void add_Click(_ZDG_DEAppEvents_ClickEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_ClickDelegate = value;
                // From here on this helper counts toward tmp_Count in every remove_ method, so it
                // keeps the connection point alive.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Click handler. A DblClick handler with the same method and target is not
        /// removed by this call.
        /// </summary>
        public void remove_Click(_ZDG_DEAppEvents_ClickEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_ClickDelegate != null) 
                                        && ((System.Boolean)(tmp.m_ClickDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Example: one Click and one DblClick helper give tmp_Count 2.
                                // Removing Click stops here, and DblClick stays connected.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DblClick handler with the same lock, lookup, Advise and append sequence.
        /// </summary>
        public void add_DblClick(_ZDG_DEAppEvents_DblClickEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    // Init runs inside the try, so the lock is still released in finally if it
                    // throws.
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_DblClickDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DblClick handler, comparing only the DblClick field of each helper.
        /// </summary>
        public void remove_DblClick(_ZDG_DEAppEvents_DblClickEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            // The cast reads each shared entry as a helper so its DblClick field
                            // can be inspected.
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DblClickDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DblClickDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DesignOpen handler. The subscription is advised as soon as this call
        /// returns.
        /// </summary>
        public void add_DesignOpen(_ZDG_DEAppEvents_DesignOpenEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // Each DesignOpen subscription creates its own connection on the shared connection
                // point.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_DesignOpenDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DesignOpen handler. It takes the instance lock before any read of the list.
        /// </summary>
        public void remove_DesignOpen(_ZDG_DEAppEvents_DesignOpenEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DesignOpenDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DesignOpenDelegate.Equals(value)))))
                            {
                                // The list is updated first, then Unadvise ends the connection.
                                // The list therefore never holds a helper whose connection has
                                // already been ended here.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a DesignClose handler with a dedicated helper that is advised on the shared
        /// connection point.
        /// </summary>
        public void add_DesignClose(_ZDG_DEAppEvents_DesignCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                // This method sets only the DesignClose field, so the helper is counted by every
                // remove_ call but matched only by remove_DesignClose.
                tmp.m_DesignCloseDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DesignClose handler. An empty list, which exists only after a failed
        /// Advise, skips the scan.
        /// </summary>
        public void remove_DesignClose(_ZDG_DEAppEvents_DesignCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    // Guards the do-while loop, which would otherwise read index 0 once even when
                    // the list is empty.
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_DesignCloseDelegate != null) 
                                        && ((System.Boolean)(tmp.m_DesignCloseDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a MainWindowClose handler. The subscription stays active until an equal
        /// handler is removed.
        /// </summary>
        public void add_MainWindowClose(_ZDG_DEAppEvents_MainWindowCloseEventHandler value)
        {
            // Taking the lock first makes the whole subscription atomic with respect to every
            // other add_ and remove_ call.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_MainWindowCloseDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one MainWindowClose handler. It ends one connection per call.
        /// </summary>
        public void remove_MainWindowClose(_ZDG_DEAppEvents_MainWindowCloseEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_MainWindowCloseDelegate != null) 
                                        && ((System.Boolean)(tmp.m_MainWindowCloseDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                // Runs only for the last helper left, after its own Unadvise has
                                // completed.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a PathRscChange handler. This is separate from LcdbPathRscChange and
        /// ExtLibRscChange, each with its own field.
        /// </summary>
        public void add_PathRscChange(_ZDG_DEAppEvents_PathRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                // A failing Advise raises before the cookie and handler are stored, so the partly
                // built helper is discarded.
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_PathRscChangeDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one PathRscChange handler. Helpers of the other resource events are skipped by
        /// the field check.
        /// </summary>
        public void remove_PathRscChange(_ZDG_DEAppEvents_PathRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_PathRscChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_PathRscChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                // Compares the size before removal with 1, so a list of two
                                // helpers keeps its connection point after this removal.
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an ExtLibRscChange handler with the shared add_ sequence, under the instance
        /// lock.
        /// </summary>
        public void add_ExtLibRscChange(_ZDG_DEAppEvents_ExtLibRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _ZDG_DEAppEvents_SinkHelper tmp = new _ZDG_DEAppEvents_SinkHelper();
                int tmp_cookie = default(int);
                m_ConnectionPoint.Advise(tmp, out tmp_cookie);
                tmp.m_dwCookie = tmp_cookie;
                tmp.m_ExtLibRscChangeDelegate = value;
                // Listing the helper is the final step. The next remove_ call of any kind will
                // count it.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one ExtLibRscChange handler. If it was the only helper, the provider returns to
        /// its unconnected state.
        /// </summary>
        public void remove_ExtLibRscChange(_ZDG_DEAppEvents_ExtLibRscChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp_Count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < tmp_Count))
                    {
                        do
                        {
                            _ZDG_DEAppEvents_SinkHelper tmp = ((_ZDG_DEAppEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            if (((tmp.m_ExtLibRscChangeDelegate != null) 
                                        && ((System.Boolean)(tmp.m_ExtLibRscChangeDelegate.Equals(value)))))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                                if ((tmp_Count > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Cleared after the release. Together with the null list, this
                                // restores the state the provider had right after construction.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp_Count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Keeps the source object as an IConnectionPointContainer and does nothing else. Casting a
        /// COM object to this interface queries for it, so an object that does not support it
        /// raises InvalidCastException here. No connection point is looked up until the first add_
        /// call.
        /// </summary>
        public _ZDG_DEAppEvents_EventProvider(object container)
        {
            // A null container passes this cast unchanged, and the resulting
            // NullReferenceException appears only later, in Init, on the first add_ call.
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs Finalize on the calling thread, then tells the garbage collector not to run this
        /// object's finalizer later.
        /// </summary>
        public void Dispose()
        {
            // Runs whatever Finalize does now, on the calling thread, instead of leaving it to
            // collection time.
            this.Finalize();
            // Without this call, the collector could run the finalizer again for an object already
            // finalized by Dispose.
            System.GC.SuppressFinalize(this);
        }
    }
}
