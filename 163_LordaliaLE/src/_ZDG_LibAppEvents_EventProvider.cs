namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _ZDG_LibAppEvents_EventProvider : _ZDG_LibAppEvents_Event, IDisposable
    {
        // IConnectionPointContainer object.
        private IConnectionPointContainer m_ConnectionPointContainer;
        // ArrayList to save EventSink helper object.
        private ArrayList m_aEventSinkHelpers;
        // IConnectionPoint object using to mount the Event.
        private IConnectionPoint m_ConnectionPoint;
        // Adding each delegate to EventSink.
        public void add_BeforeSheetClose(_ZDG_LibAppEvents_BeforeSheetCloseEventHandler handler)
        {
            // Every add and remove accessor locks this same instance. Lazy setup, the shared sink
            // list and the connection point are therefore changed by one thread at a time, and
            // Init relies on the lock already being held.
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Runs on the first subscription, and again on the first one after the last
                    // handler was removed, because removal sets the connection point back to null.
                    // Init also creates the sink list, so the list is non-null whenever the
                    // connection point is.
                    this.Init();
                }
                // Every subscription gets its own sink and its own Advise call, even when this
                // handler or this event already has one. Adding one handler twice creates two
                // connections, and each needs its own remove.
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // If Advise throws, the method exits before the sink reaches the list, so nothing
                // is recorded for this handler. The connection point found by Init is kept.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                // The cookie from Advise is the only value Unadvise accepts to disconnect this
                // sink. It is stored on the sink that the remove accessor later finds.
                eventSink.m_dwCookie = cookie;
                // Only the field for this event is set. Removal looks a sink up by this field, so
                // a sink can only be removed through the accessor for the same event.
                eventSink.m_BeforeSheetCloseDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_BeforeSheetClose(_ZDG_LibAppEvents_BeforeSheetCloseEventHandler handler)
        {
            lock (this)
            {
                // Null means no handler was ever added, or the last one was removed and the
                // connection point released. Removing then does nothing and raises no error.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    // Count is read before RemoveAt. This is sound only because the loop breaks
                    // right after a removal, so the index never passes the shortened list.
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same method on the same object matches the one given to add. A
                        // sink with a null field here is never matched, and that includes one
                        // added with a null handler. Only the first match is removed.
                        if (null != eventSink.m_BeforeSheetCloseDelegate && eventSink.m_BeforeSheetCloseDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Disconnects with the cookie saved when this sink was advised. The
                            // sink has already left the list at this point.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Count was taken before the removal, so a value of 1 means the
                                // list is now empty across all event kinds, not just this one. The
                                // container reference stays for the next Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Clearing both fields makes the next add call Init again and
                                // makes later removes stop at the null check.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_BeforeSheetUpdate(_ZDG_LibAppEvents_BeforeSheetUpdateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // BeforeSheetUpdate sinks share the one connection point and list with every other
                // event kind. This field is what ties a sink to its handler at removal time.
                eventSink.m_BeforeSheetUpdateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_BeforeSheetUpdate(_ZDG_LibAppEvents_BeforeSheetUpdateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks created for other events have null in this field and are passed
                        // over.
                        if (null != eventSink.m_BeforeSheetUpdateDelegate && eventSink.m_BeforeSheetUpdateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Reached only when this was the last sink of any kind. A handler
                                // still registered on another event keeps the connection point
                                // alive.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_DragEnter(_ZDG_LibAppEvents_DragEnterEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Each DragEnter subscription is advised separately with its own cookie, so two
                // subscriptions of the same handler hold two connections.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_DragEnterDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_DragEnter(_ZDG_LibAppEvents_DragEnterEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_DragEnterDelegate && eventSink.m_DragEnterDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Uses the cookie stored by add_DragEnter for this exact sink. The
                            // other sinks stay connected.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_DragOver(_ZDG_LibAppEvents_DragOverEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Re-creates the connection point and list if the last handler of any event
                    // was removed earlier.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_DragOverDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_DragOver(_ZDG_LibAppEvents_DragOverEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A handler that was never added, or was already removed, finds no match
                        // and leaves the list and connection as they were.
                        if (null != eventSink.m_DragOverDelegate && eventSink.m_DragOverDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_DragLeave(_ZDG_LibAppEvents_DragLeaveEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                // The cookie must be on the sink before the sink goes into the list, since that
                // entry is all remove_DragLeave has to work with.
                eventSink.m_dwCookie = cookie;
                eventSink.m_DragLeaveDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_DragLeave(_ZDG_LibAppEvents_DragLeaveEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    // The break after a match keeps this index within the list that RemoveAt has
                    // just shortened.
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_DragLeaveDelegate && eventSink.m_DragLeaveDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_Drop(_ZDG_LibAppEvents_DropEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // A failure here keeps the sink out of the list, so remove_Drop will neither find
                // it nor unadvise it.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_DropDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_Drop(_ZDG_LibAppEvents_DropEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_DropDelegate && eventSink.m_DropDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Null here makes every remove accessor stop at its null check
                                // until an add runs Init again.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileOpen(_ZDG_LibAppEvents_FileOpenEventHandler handler)
        {
            // Shares the lock with every other accessor, so this subscription cannot interleave
            // with a removal that releases the connection point.
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_FileOpenDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileOpen(_ZDG_LibAppEvents_FileOpenEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_FileOpenDelegate && eventSink.m_FileOpenDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Releases the connection point only once the list is empty. The
                                // container stored by the constructor is still held.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileClose(_ZDG_LibAppEvents_FileCloseEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Only the FileClose field is set on this sink, and remove_FileClose finds it by
                // that field alone.
                eventSink.m_FileCloseDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileClose(_ZDG_LibAppEvents_FileCloseEventHandler handler)
        {
            lock (this)
            {
                // When no sink list exists there is nothing to remove, and the call returns
                // quietly.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_FileCloseDelegate && eventSink.m_FileCloseDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileUpdate(_ZDG_LibAppEvents_FileUpdateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // One Advise per handler: three FileUpdate handlers mean three sinks and three
                // cookies on the same connection point.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_FileUpdateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileUpdate(_ZDG_LibAppEvents_FileUpdateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A handler added twice is matched once per call. The second sink stays
                        // connected until a second removal.
                        if (null != eventSink.m_FileUpdateDelegate && eventSink.m_FileUpdateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileCreate(_ZDG_LibAppEvents_FileCreateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Entered only while the connection point is null, with this accessor already
                    // holding the lock Init relies on.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_FileCreateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileCreate(_ZDG_LibAppEvents_FileCreateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_FileCreateDelegate && eventSink.m_FileCreateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // The next subscription after this point goes through Init and
                                // gets a freshly looked-up connection point.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileRename(_ZDG_LibAppEvents_FileRenameEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                // Stored so remove_FileRename can hand the same cookie to Unadvise.
                eventSink.m_dwCookie = cookie;
                eventSink.m_FileRenameDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileRename(_ZDG_LibAppEvents_FileRenameEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matching uses delegate equality rather than reference identity, so a new
                        // delegate for the same method and target is found.
                        if (null != eventSink.m_FileRenameDelegate && eventSink.m_FileRenameDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_FileRemove(_ZDG_LibAppEvents_FileRemoveEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // A new sink is created on each call. Sinks are never reused across subscriptions.
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_FileRemoveDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_FileRemove(_ZDG_LibAppEvents_FileRemoveEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_FileRemoveDelegate && eventSink.m_FileRemoveDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Runs after the sink is already out of the list. Only the connection
                            // tied to this cookie is closed.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_SelectChange(_ZDG_LibAppEvents_SelectChangeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Sets only the SelectChange delegate. The other delegate fields on this sink stay
                // null.
                eventSink.m_SelectChangeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_SelectChange(_ZDG_LibAppEvents_SelectChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_SelectChangeDelegate && eventSink.m_SelectChangeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Empty list for every event kind at this point. Releasing here
                                // rather than per event keeps one shared connection point for all
                                // of them.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_ResourceChange(_ZDG_LibAppEvents_ResourceChangeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // The ResourceChange field is the lookup key for remove_ResourceChange. A sink
                // stored here is never matched by another event's remove.
                eventSink.m_ResourceChangeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_ResourceChange(_ZDG_LibAppEvents_ResourceChangeEventHandler handler)
        {
            lock (this)
            {
                // Returns without error if the connection point was already released or never
                // created.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_ResourceChangeDelegate && eventSink.m_ResourceChangeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandStart(_ZDG_LibAppEvents_CommandStartEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Advise needs the connection point that Init has just ensured. Calling it with a
                // null connection point would throw.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_CommandStartDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandStart(_ZDG_LibAppEvents_CommandStartEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only sinks whose CommandStart field equals this handler qualify. The
                        // first one found is removed.
                        if (null != eventSink.m_CommandStartDelegate && eventSink.m_CommandStartDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandSuspend(_ZDG_LibAppEvents_CommandSuspendEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Each CommandSuspend subscription keeps its own cookie on its own sink,
                // independent of any other sink.
                eventSink.m_CommandSuspendDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandSuspend(_ZDG_LibAppEvents_CommandSuspendEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_CommandSuspendDelegate && eventSink.m_CommandSuspendDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // The last subscription of any event is gone, so the connection
                                // point is given up and looked up again on the next add.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandResume(_ZDG_LibAppEvents_CommandResumeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Lazily opens the connection on first use, so creating the provider alone
                    // never contacts the container.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_CommandResumeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandResume(_ZDG_LibAppEvents_CommandResumeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks created by other add accessors carry null in this field and are
                        // skipped by the null check.
                        if (null != eventSink.m_CommandResumeDelegate && eventSink.m_CommandResumeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandEnd(_ZDG_LibAppEvents_CommandEndEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Separate Advise per CommandEnd handler; the connection point can hold many sinks
                // at once.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_CommandEndDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandEnd(_ZDG_LibAppEvents_CommandEndEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_CommandEndDelegate && eventSink.m_CommandEndDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // With the list cleared, later removes return at the null check
                                // instead of scanning.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandExecStart(_ZDG_LibAppEvents_CommandExecStartEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // The sink carries both the cookie and the CommandExecStart delegate; removal
                // needs the first and finds the sink by the second.
                eventSink.m_CommandExecStartDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandExecStart(_ZDG_LibAppEvents_CommandExecStartEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_CommandExecStartDelegate && eventSink.m_CommandExecStartDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after one match so the loop does not continue past the
                            // shortened list.
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CommandExecEnd(_ZDG_LibAppEvents_CommandExecEndEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                // Written before the sink is listed, so remove_CommandExecEnd always sees a valid
                // cookie.
                eventSink.m_dwCookie = cookie;
                eventSink.m_CommandExecEndDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CommandExecEnd(_ZDG_LibAppEvents_CommandExecEndEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_CommandExecEndDelegate && eventSink.m_CommandExecEndDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Disconnects only this sink. Other CommandExecEnd handlers keep their
                            // own connections.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_TextEditStart(_ZDG_LibAppEvents_TextEditStartEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Called under the lock, so two threads subscribing at once cannot both run
                    // Init.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_TextEditStartDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_TextEditStart(_ZDG_LibAppEvents_TextEditStartEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A handler added once and removed twice finds no match the second time
                        // and changes nothing.
                        if (null != eventSink.m_TextEditStartDelegate && eventSink.m_TextEditStartDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_TextEditEnd(_ZDG_LibAppEvents_TextEditEndEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // The TextEditEnd delegate set here is what remove_TextEditEnd compares against.
                eventSink.m_TextEditEndDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_TextEditEnd(_ZDG_LibAppEvents_TextEditEndEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_TextEditEndDelegate && eventSink.m_TextEditEndDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Reached only when the list held exactly one sink before this
                                // removal.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_PickupObject(_ZDG_LibAppEvents_PickupObjectEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Fails with an exception if the connection point refuses the sink; the list is
                // then left unchanged.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_PickupObjectDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_PickupObject(_ZDG_LibAppEvents_PickupObjectEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_PickupObjectDelegate && eventSink.m_PickupObjectDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // Other sinks of any event would keep the connection point alive;
                                // only the last removal releases it.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_DataChange(_ZDG_LibAppEvents_DataChangeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Only DataChange is set on this sink. A handler needs one sink per event it
                // subscribes to.
                eventSink.m_DataChangeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_DataChange(_ZDG_LibAppEvents_DataChangeEventHandler handler)
        {
            lock (this)
            {
                // Guards against removal after the connection point has been released, when the
                // list is null.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_DataChangeDelegate && eventSink.m_DataChangeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CursorEnterCanvas(_ZDG_LibAppEvents_CursorEnterCanvasEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Every CursorEnterCanvas handler gets its own cookie, so each can be disconnected
                // without touching the others.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_CursorEnterCanvasDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CursorEnterCanvas(_ZDG_LibAppEvents_CursorEnterCanvasEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matches by delegate equality on the CursorEnterCanvas field only.
                        if (null != eventSink.m_CursorEnterCanvasDelegate && eventSink.m_CursorEnterCanvasDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_CursorLeaveCanvas(_ZDG_LibAppEvents_CursorLeaveCanvasEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // After a full release, this is where a fresh connection point is requested.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_CursorLeaveCanvasDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_CursorLeaveCanvas(_ZDG_LibAppEvents_CursorLeaveCanvasEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_CursorLeaveCanvasDelegate && eventSink.m_CursorLeaveCanvasDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie saved in add_CursorLeaveCanvas identifies this sink to
                            // the connection point.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_MDIChildActivate(_ZDG_LibAppEvents_MDIChildActivateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Stored on the sink so remove_MDIChildActivate can find this subscription among
                // sinks of all kinds.
                eventSink.m_MDIChildActivateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_MDIChildActivate(_ZDG_LibAppEvents_MDIChildActivateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_MDIChildActivateDelegate && eventSink.m_MDIChildActivateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Dropping the list lets the next Init start with an empty one.
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_MDIChildDeactivate(_ZDG_LibAppEvents_MDIChildDeactivateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // The same handler added again gets a second sink and a second cookie here.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_MDIChildDeactivateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_MDIChildDeactivate(_ZDG_LibAppEvents_MDIChildDeactivateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only the first equal sink is removed per call.
                        if (null != eventSink.m_MDIChildDeactivateDelegate && eventSink.m_MDIChildDeactivateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_WindowActivate(_ZDG_LibAppEvents_WindowActivateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Runs Init only when no connection point is held; otherwise the existing one
                    // is reused.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_WindowActivateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_WindowActivate(_ZDG_LibAppEvents_WindowActivateEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_WindowActivateDelegate && eventSink.m_WindowActivateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // The shared connection point is released only when no sink of any
                                // event is left.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_WindowDeactivate(_ZDG_LibAppEvents_WindowDeactivateEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Only WindowDeactivate is set; the other delegate fields on this sink remain
                // null.
                eventSink.m_WindowDeactivateDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_WindowDeactivate(_ZDG_LibAppEvents_WindowDeactivateEventHandler handler)
        {
            lock (this)
            {
                // A null list means there is nothing advised to undo.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_WindowDeactivateDelegate && eventSink.m_WindowDeactivateDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_WindowResize(_ZDG_LibAppEvents_WindowResizeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // Adds a connection for this one WindowResize handler.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_WindowResizeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_WindowResize(_ZDG_LibAppEvents_WindowResizeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A sink with a null WindowResize field, including one added with a null
                        // handler, is never matched here.
                        if (null != eventSink.m_WindowResizeDelegate && eventSink.m_WindowResizeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_Click(_ZDG_LibAppEvents_ClickEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                // The cookie ties this Click sink to its connection for the later Unadvise.
                eventSink.m_dwCookie = cookie;
                eventSink.m_ClickDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_Click(_ZDG_LibAppEvents_ClickEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_ClickDelegate && eventSink.m_ClickDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // The connection point is released only after the last sink of any
                                // kind has been unadvised.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_DblClick(_ZDG_LibAppEvents_DblClickEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // The DblClick field is the only key remove_DblClick uses to find this sink.
                eventSink.m_DblClickDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_DblClick(_ZDG_LibAppEvents_DblClickEventHandler handler)
        {
            lock (this)
            {
                // Returns at once when nothing is subscribed.
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_DblClickDelegate && eventSink.m_DblClickDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_LibraryOpen(_ZDG_LibAppEvents_LibraryOpenEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // One Advise per LibraryOpen handler; nothing is shared between sinks except the
                // connection point.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_LibraryOpenDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_LibraryOpen(_ZDG_LibAppEvents_LibraryOpenEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_LibraryOpenDelegate && eventSink.m_LibraryOpenDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Closes the connection for this sink only, using its own cookie.
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_LibraryClose(_ZDG_LibAppEvents_LibraryCloseEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    // Lazily creates the connection point and the list together.
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_LibraryCloseDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_LibraryClose(_ZDG_LibAppEvents_LibraryCloseEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Sinks for other events have a null LibraryClose field and never match.
                        if (null != eventSink.m_LibraryCloseDelegate && eventSink.m_LibraryCloseDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_MainWindowClose(_ZDG_LibAppEvents_MainWindowCloseEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // Only the MainWindowClose delegate is recorded on this sink.
                eventSink.m_MainWindowCloseDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_MainWindowClose(_ZDG_LibAppEvents_MainWindowCloseEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_MainWindowCloseDelegate && eventSink.m_MainWindowCloseDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Nulling the connection point here is what makes the next add run
                                // Init again.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_PathRscChange(_ZDG_LibAppEvents_PathRscChangeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                // If Advise throws, this PathRscChange handler is not recorded, and removing it
                // later finds no match.
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                eventSink.m_PathRscChangeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_PathRscChange(_ZDG_LibAppEvents_PathRscChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Finds the first sink whose PathRscChange delegate equals the handler.
                        if (null != eventSink.m_PathRscChangeDelegate && eventSink.m_PathRscChangeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Adding each delegate to EventSink.
        public void add_ExtLibRscChange(_ZDG_LibAppEvents_ExtLibRscChangeEventHandler handler)
        {
            lock (this)
            {
                // If not yet mounte the Event connection point, we have to do it here.
                if (m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ZDG_LibAppEvents_SinkHelper eventSink = new _ZDG_LibAppEvents_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(eventSink, out cookie);
                eventSink.m_dwCookie = cookie;
                // The ExtLibRscChange field set here is what remove_ExtLibRscChange later matches.
                eventSink.m_ExtLibRscChangeDelegate = handler;
                // Save SinkHelper object to array list in order to use it in remove proccess
                m_aEventSinkHelpers.Add(eventSink);
            }
        }
        // Removing EventHandler from EventSink.
        public void remove_ExtLibRscChange(_ZDG_LibAppEvents_ExtLibRscChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Searching save object corresponding to handler that we want to terminate subscription.
                    Int32 count = m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < count; i++)
                    {
                        _ZDG_LibAppEvents_SinkHelper eventSink = (_ZDG_LibAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != eventSink.m_ExtLibRscChangeDelegate && eventSink.m_ExtLibRscChangeDelegate.Equals(handler))
                        {
                            // termiate the event subscription.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // If all the delegates subscription are terminate, I will release the ConnectionPoint.
                            if (count == 1)
                            {
                                // This was the last sink of any event, so the connection point is
                                // released. The container is kept for a later Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container. No connection is made until the first handler is added
        /// through one of the add accessors.
        /// </summary>
        public _ZDG_LibAppEvents_EventProvider(object container)
        {
            // For a COM object this cast queries for IConnectionPointContainer and throws
            // InvalidCastException if the object does not support it. A wrong object therefore
            // fails at construction rather than at the first subscription.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty sink list.
        /// Only the add accessors call it, with the instance lock already held and only while the
        /// connection point is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // The IID of the outgoing event interface asked of the container. Every sink passed to
            // Advise must implement the interface with this same IID, or Advise fails.
            Guid riid = new Guid(new byte[] { 0x91, 0x1D, 0x5D, 0xD5, 0x3F, 0xCB, 0xD4, 0x11, 0x83, 0x29, 0x00, 0xE0, 0x29, 0x32, 0xA7, 0xB8 });
            // The ComTypes declaration turns a failed HRESULT into an exception, so a container
            // without this connection point throws here. The fields then stay as they were, and
            // the next add tries the lookup again.
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)connectionPoint;
            // The list is created only after the connection point has been found, so a failed
            // lookup never leaves a list without a connection point.
            m_aEventSinkHelpers = new ArrayList();
        }

        public void Dispose()
        {
			// Calls the Finalize method declared for this class directly, instead of waiting for
			// the garbage collector to run it.
			Finalize();
            // Suppressing finalization after the explicit call keeps the runtime from finalizing
            // this object a second time.
            GC.SuppressFinalize(this);
        }
    }
}
