/*
 * Receives notifications through the _ZDG_DEAppEvents interface and hands each one to a matching
 * delegate. Every interface method checks one public delegate field. If that field is set, the
 * method calls it with its arguments unchanged; if it is null, the notification is dropped and the
 * method returns normally. The delegate fields are the class's state, and other code assigns them,
 * so a handler receives calls only after its field has been filled in. The constructor clears
 * every field, so a new instance ignores all notifications until handlers are attached.
 */
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from building an automatic class interface, so COM
    /// callers reach this object only through the interfaces it implements, here _ZDG_DEAppEvents.
    /// FHidden marks the type as hidden when a type library is browsed.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ZDG_DEAppEvents_SinkHelper : _ZDG_DEAppEvents
    {
        /// <summary>
        /// Each notification has one public delegate field named after the method that reads it,
        /// and only that method reads it. Null means nothing is listening. These are plain fields,
        /// not events, so assigning with = replaces any handler already stored, while combining
        /// with += keeps the earlier handlers and runs them all in the order they were added.
        /// </summary>
        public _ZDG_DEAppEvents_DRCEndEventHandler m_DRCEndDelegate;
        public _ZDG_DEAppEvents_BeforeSheetCloseEventHandler m_BeforeSheetCloseDelegate;
        public _ZDG_DEAppEvents_BeforeSheetUpdateEventHandler m_BeforeSheetUpdateDelegate;
        /// <summary>
        /// The Sch_ fields and the Sch fields without an underscore below are separate slots with
        /// identical parameter lists. A handler stored in m_Sch_DataChangeDelegate does not run
        /// when SchDataChange is called, and the reverse is also true, so a listener that wants
        /// both must be set in both.
        /// </summary>
        public _ZDG_DEAppEvents_Sch_DataChangeEventHandler m_Sch_DataChangeDelegate;
        public _ZDG_DEAppEvents_Sch_CircuitChangeEventHandler m_Sch_CircuitChangeDelegate;
        public _ZDG_DEAppEvents_Sch_SymbolChangeEventHandler m_Sch_SymbolChangeDelegate;
        public _ZDG_DEAppEvents_SchDataChangeEventHandler m_SchDataChangeDelegate;
        public _ZDG_DEAppEvents_SchCircuitChangeEventHandler m_SchCircuitChangeDelegate;
        public _ZDG_DEAppEvents_SchSymbolChangeEventHandler m_SchSymbolChangeDelegate;
        public _ZDG_DEAppEvents_ReferenceInitValueChangeEventHandler m_ReferenceInitValueChangeDelegate;
        public _ZDG_DEAppEvents_BeforeDRCEventHandler m_BeforeDRCDelegate;
        /// <summary>
        /// The four drag-and-drop fields receive the same IZDG_DropTargetData reference the caller
        /// passed in. Any change a handler makes through it acts on that object, because nothing
        /// here substitutes another one.
        /// </summary>
        public _ZDG_DEAppEvents_DragEnterEventHandler m_DragEnterDelegate;
        public _ZDG_DEAppEvents_DragOverEventHandler m_DragOverDelegate;
        public _ZDG_DEAppEvents_DragLeaveEventHandler m_DragLeaveDelegate;
        public _ZDG_DEAppEvents_DropEventHandler m_DropDelegate;
        /// <summary>
        /// Parameterless notifications such as this one carry no detail. A handler learns only that
        /// the event fired and must look elsewhere for what changed.
        /// </summary>
        public _ZDG_DEAppEvents_VGateDbChangeEventHandler m_VGateDbChangeDelegate;
        public _ZDG_DEAppEvents_LcdbPathRscChangeEventHandler m_LcdbPathRscChangeDelegate;
        /// <summary>
        /// These two fields receive four arrays that are forwarded with no length or null check. A
        /// handler that walks them with one shared index must guard against arrays of different
        /// lengths or a null entry itself.
        /// </summary>
        public _ZDG_DEAppEvents_SchDataPropChangeEventHandler m_SchDataPropChangeDelegate;
        public _ZDG_DEAppEvents_SchLargeDataChangeEventHandler m_SchLargeDataChangeDelegate;
        public _ZDG_DEAppEvents_VmDataRscAddEventHandler m_VmDataRscAddDelegate;
        public _ZDG_DEAppEvents_VmDataRscChangeEventHandler m_VmDataRscChangeDelegate;
        public _ZDG_DEAppEvents_VmDataRscRemoveEventHandler m_VmDataRscRemoveDelegate;
        public _ZDG_DEAppEvents_EditSheetStartEventHandler m_EditSheetStartDelegate;
        public _ZDG_DEAppEvents_EditSheetEndEventHandler m_EditSheetEndDelegate;
        /// <summary>
        /// The lock and unlock fields each receive only a circuit name. This class keeps no count
        /// of locks, so pairing a First call with its Last call is the handler's job.
        /// </summary>
        public _ZDG_DEAppEvents_CircuitLockFirstEventHandler m_CircuitLockFirstDelegate;
        public _ZDG_DEAppEvents_CircuitLockLastEventHandler m_CircuitLockLastDelegate;
        public _ZDG_DEAppEvents_CircuitUnLockFirstEventHandler m_CircuitUnLockFirstDelegate;
        public _ZDG_DEAppEvents_CircuitUnLockLastEventHandler m_CircuitUnLockLastDelegate;
        /// <summary>
        /// Both probe-message fields take a parameter typed object, so a handler has to test or
        /// cast it to whatever type actually arrives, and null is passed through as is.
        /// </summary>
        public _ZDG_DEAppEvents_SendProbeMsgEventHandler m_SendProbeMsgDelegate;
        public _ZDG_DEAppEvents_CBEventEventHandler m_CBEventDelegate;
        public _ZDG_DEAppEvents_SendMBProbeMsgEventHandler m_SendMBProbeMsgDelegate;
        public _ZDG_DEAppEvents_FileOpenEventHandler m_FileOpenDelegate;
        public _ZDG_DEAppEvents_FileCloseEventHandler m_FileCloseDelegate;
        public _ZDG_DEAppEvents_FileUpdateEventHandler m_FileUpdateDelegate;
        public _ZDG_DEAppEvents_FileCreateEventHandler m_FileCreateDelegate;
        public _ZDG_DEAppEvents_FileRenameEventHandler m_FileRenameDelegate;
        public _ZDG_DEAppEvents_FileRemoveEventHandler m_FileRemoveDelegate;
        public _ZDG_DEAppEvents_SelectChangeEventHandler m_SelectChangeDelegate;
        public _ZDG_DEAppEvents_ResourceChangeEventHandler m_ResourceChangeDelegate;
        /// <summary>
        /// Start, end and the two exec notifications carry the command string, but suspend and
        /// resume carry nothing. A handler that needs to know which command was suspended has to
        /// record it from an earlier CommandStart call.
        /// </summary>
        public _ZDG_DEAppEvents_CommandStartEventHandler m_CommandStartDelegate;
        public _ZDG_DEAppEvents_CommandSuspendEventHandler m_CommandSuspendDelegate;
        public _ZDG_DEAppEvents_CommandResumeEventHandler m_CommandResumeDelegate;
        public _ZDG_DEAppEvents_CommandEndEventHandler m_CommandEndDelegate;
        public _ZDG_DEAppEvents_CommandExecStartEventHandler m_CommandExecStartDelegate;
        public _ZDG_DEAppEvents_CommandExecEndEventHandler m_CommandExecEndDelegate;
        public _ZDG_DEAppEvents_TextEditStartEventHandler m_TextEditStartDelegate;
        public _ZDG_DEAppEvents_TextEditEndEventHandler m_TextEditEndDelegate;
        public _ZDG_DEAppEvents_PickupObjectEventHandler m_PickupObjectDelegate;
        public _ZDG_DEAppEvents_DataChangeEventHandler m_DataChangeDelegate;
        public _ZDG_DEAppEvents_CursorEnterCanvasEventHandler m_CursorEnterCanvasDelegate;
        public _ZDG_DEAppEvents_CursorLeaveCanvasEventHandler m_CursorLeaveCanvasDelegate;
        public _ZDG_DEAppEvents_MDIChildActivateEventHandler m_MDIChildActivateDelegate;
        public _ZDG_DEAppEvents_MDIChildDeactivateEventHandler m_MDIChildDeactivateDelegate;
        public _ZDG_DEAppEvents_WindowActivateEventHandler m_WindowActivateDelegate;
        public _ZDG_DEAppEvents_WindowDeactivateEventHandler m_WindowDeactivateDelegate;
        public _ZDG_DEAppEvents_WindowResizeEventHandler m_WindowResizeDelegate;
        /// <summary>
        /// Click and DblClick handlers get the button as a short and the coordinates as ints,
        /// exactly as passed. For example, Click(1, 10, 20) reaches the handler as (1, 10, 20),
        /// with no conversion or offset applied.
        /// </summary>
        public _ZDG_DEAppEvents_ClickEventHandler m_ClickDelegate;
        public _ZDG_DEAppEvents_DblClickEventHandler m_DblClickDelegate;
        public _ZDG_DEAppEvents_DesignOpenEventHandler m_DesignOpenDelegate;
        public _ZDG_DEAppEvents_DesignCloseEventHandler m_DesignCloseDelegate;
        public _ZDG_DEAppEvents_MainWindowCloseEventHandler m_MainWindowCloseDelegate;
        public _ZDG_DEAppEvents_PathRscChangeEventHandler m_PathRscChangeDelegate;
        public _ZDG_DEAppEvents_ExtLibRscChangeEventHandler m_ExtLibRscChangeDelegate;
        /// <summary>
        /// Integer cookie. The constructor sets it to 0, and none of the dispatch methods here read
        /// or change it, so its value after construction depends on whatever code assigns it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Reads m_DRCEndDelegate and, when it is set, calls it synchronously with status. The
        /// caller is blocked until every combined handler has returned, and an exception thrown by
        /// a handler propagates out of this method to the caller.
        /// </summary>
        public void DRCEnd(ZDG_DE_DRC_STATUS status) 
        {
            // A null field is the normal state when nothing listens. This test lets the sink
            // accept every interface call without requiring a handler for each one.
            if (m_DRCEndDelegate != null)
            {
                m_DRCEndDelegate(status);
                return;
            }
        }

        /// <summary>
        /// Returns void and has no out or ref parameter, so a handler has no way to send a result
        /// back to the caller through this call.
        /// </summary>
        public void BeforeSheetClose(string sheet) 
        {
            if (m_BeforeSheetCloseDelegate != null)
            {
                m_BeforeSheetCloseDelegate(sheet);
                return;
            }
        }

        /// <summary>
        /// Same shape as BeforeSheetClose but reads its own field, so a handler attached to one
        /// sheet notification never sees the other.
        /// </summary>
        public void BeforeSheetUpdate(string sheet) 
        {
            if (m_BeforeSheetUpdateDelegate != null)
            {
                m_BeforeSheetUpdateDelegate(sheet);
                return;
            }
        }

        /// <summary>
        /// Passes circuit, data and status in the same order they arrive. With no handler set, none
        /// of them is examined.
        /// </summary>
        public void Sch_DataChange(string circuit, string data, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_Sch_DataChangeDelegate != null)
            {
                m_Sch_DataChangeDelegate(circuit, data, status);
                return;
            }
        }

        /// <summary>
        /// Forwards the circuit name and status to m_Sch_CircuitChangeDelegate only, not to
        /// m_SchCircuitChangeDelegate.
        /// </summary>
        public void Sch_CircuitChange(string circuit, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_Sch_CircuitChangeDelegate != null)
            {
                m_Sch_CircuitChangeDelegate(circuit, status);
                return;
            }
        }

        public void Sch_SymbolChange(string symbol, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_Sch_SymbolChangeDelegate != null)
            {
                m_Sch_SymbolChangeDelegate(symbol, status);
                return;
            }
        }

        /// <summary>
        /// The body is identical to Sch_DataChange except for the field it reads, so the two calls
        /// reach different handlers even with the same arguments.
        /// </summary>
        public void SchDataChange(string circuit, string data, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_SchDataChangeDelegate != null)
            {
                m_SchDataChangeDelegate(circuit, data, status);
                return;
            }
        }

        public void SchCircuitChange(string circuit, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_SchCircuitChangeDelegate != null)
            {
                m_SchCircuitChangeDelegate(circuit, status);
                return;
            }
        }

        public void SchSymbolChange(string symbol, ZDG_SCH_ADVISE_STATUS status) 
        {
            if (m_SchSymbolChangeDelegate != null)
            {
                m_SchSymbolChangeDelegate(symbol, status);
                return;
            }
        }

        /// <summary>
        /// Takes no arguments, so repeated calls are indistinguishable to the handler, which is
        /// invoked once per call.
        /// </summary>
        public void ReferenceInitValueChange() 
        {
            if (m_ReferenceInitValueChangeDelegate != null)
            {
                m_ReferenceInitValueChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// The sheet name goes straight to m_BeforeDRCDelegate; DRCEnd later reports only a status,
        /// not the sheet.
        /// </summary>
        public void BeforeDRC(string sheet) 
        {
            if (m_BeforeDRCDelegate != null)
            {
                m_BeforeDRCDelegate(sheet);
                return;
            }
        }

        /// <summary>
        /// Forwards the drop-target data unchanged. With no handler set, the object is neither read
        /// nor changed here.
        /// </summary>
        public void DragEnter(IZDG_DropTargetData data) 
        {
            if (m_DragEnterDelegate != null)
            {
                m_DragEnterDelegate(data);
                return;
            }
        }

        public void DragOver(IZDG_DropTargetData data) 
        {
            if (m_DragOverDelegate != null)
            {
                m_DragOverDelegate(data);
                return;
            }
        }

        public void DragLeave(IZDG_DropTargetData data) 
        {
            if (m_DragLeaveDelegate != null)
            {
                m_DragLeaveDelegate(data);
                return;
            }
        }

        /// <summary>
        /// Drop reads m_DropDelegate only; a handler set only for DragEnter, DragOver or DragLeave
        /// does not run when a drop is delivered.
        /// </summary>
        public void Drop(IZDG_DropTargetData data) 
        {
            if (m_DropDelegate != null)
            {
                m_DropDelegate(data);
                return;
            }
        }

        public void VGateDbChange() 
        {
            if (m_VGateDbChangeDelegate != null)
            {
                m_VGateDbChangeDelegate();
                return;
            }
        }

        public void LcdbPathRscChange() 
        {
            if (m_LcdbPathRscChangeDelegate != null)
            {
                m_LcdbPathRscChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// The four array references reach the handler in the same order and as the same objects
        /// this method received. Because arrays are reference types and nothing here copies them, a
        /// handler that changes an element changes the array this method was given.
        /// </summary>
        public void SchDataPropChange(string[] circuits, string[] objects, string[] names, string[] values) 
        {
            if (m_SchDataPropChangeDelegate != null)
            {
                m_SchDataPropChangeDelegate(circuits, objects, names, values);
                return;
            }
        }

        /// <summary>
        /// Same parameter shape as SchDataPropChange but dispatched to a separate field, so each
        /// kind of change needs its own handler.
        /// </summary>
        public void SchLargeDataChange(string[] circuits, string[] objects, string[] names, string[] values) 
        {
            if (m_SchLargeDataChangeDelegate != null)
            {
                m_SchLargeDataChangeDelegate(circuits, objects, names, values);
                return;
            }
        }

        /// <summary>
        /// The add, change and remove resource notifications are three independent calls with no
        /// arguments; nothing here orders or combines them.
        /// </summary>
        public void VmDataRscAdd() 
        {
            if (m_VmDataRscAddDelegate != null)
            {
                m_VmDataRscAddDelegate();
                return;
            }
        }

        public void VmDataRscChange() 
        {
            if (m_VmDataRscChangeDelegate != null)
            {
                m_VmDataRscChangeDelegate();
                return;
            }
        }

        public void VmDataRscRemove() 
        {
            if (m_VmDataRscRemoveDelegate != null)
            {
                m_VmDataRscRemoveDelegate();
                return;
            }
        }

        /// <summary>
        /// EditSheetStart and EditSheetEnd both pass design first and sheet second, so a handler
        /// can match a start with its end by comparing both strings.
        /// </summary>
        public void EditSheetStart(string design, string sheet) 
        {
            if (m_EditSheetStartDelegate != null)
            {
                m_EditSheetStartDelegate(design, sheet);
                return;
            }
        }

        public void EditSheetEnd(string design, string sheet) 
        {
            if (m_EditSheetEndDelegate != null)
            {
                m_EditSheetEndDelegate(design, sheet);
                return;
            }
        }

        /// <summary>
        /// Only the circuit name is forwarded. No check is made that the same circuit is later
        /// reported to CircuitLockLast.
        /// </summary>
        public void CircuitLockFirst(string circuit) 
        {
            if (m_CircuitLockFirstDelegate != null)
            {
                m_CircuitLockFirstDelegate(circuit);
                return;
            }
        }

        public void CircuitLockLast(string circuit) 
        {
            if (m_CircuitLockLastDelegate != null)
            {
                m_CircuitLockLastDelegate(circuit);
                return;
            }
        }

        public void CircuitUnLockFirst(string circuit) 
        {
            if (m_CircuitUnLockFirstDelegate != null)
            {
                m_CircuitUnLockFirstDelegate(circuit);
                return;
            }
        }

        public void CircuitUnLockLast(string circuit) 
        {
            if (m_CircuitUnLockLastDelegate != null)
            {
                m_CircuitUnLockLastDelegate(circuit);
                return;
            }
        }

        /// <summary>
        /// The message object is forwarded without a type check, including when it is null.
        /// </summary>
        public void SendProbeMsg(object message) 
        {
            if (m_SendProbeMsgDelegate != null)
            {
                m_SendProbeMsgDelegate(message);
                return;
            }
        }

        /// <summary>
        /// The ZDG_CB_EVENT value is forwarded as is. C# enums accept any value of their underlying
        /// type, so a handler may receive a number that matches no named member and should handle
        /// that case.
        /// </summary>
        public void CBEvent(ZDG_CB_EVENT cbEvent) 
        {
            if (m_CBEventDelegate != null)
            {
                m_CBEventDelegate(cbEvent);
                return;
            }
        }

        public void SendMBProbeMsg(object message) 
        {
            if (m_SendMBProbeMsgDelegate != null)
            {
                m_SendMBProbeMsgDelegate(message);
                return;
            }
        }

        /// <summary>
        /// The file notifications carry no file name or path; a handler learns only which kind of
        /// file event took place.
        /// </summary>
        public void FileOpen() 
        {
            if (m_FileOpenDelegate != null)
            {
                m_FileOpenDelegate();
                return;
            }
        }

        public void FileClose() 
        {
            if (m_FileCloseDelegate != null)
            {
                m_FileCloseDelegate();
                return;
            }
        }

        public void FileUpdate() 
        {
            if (m_FileUpdateDelegate != null)
            {
                m_FileUpdateDelegate();
                return;
            }
        }

        public void FileCreate() 
        {
            if (m_FileCreateDelegate != null)
            {
                m_FileCreateDelegate();
                return;
            }
        }

        public void FileRename() 
        {
            if (m_FileRenameDelegate != null)
            {
                m_FileRenameDelegate();
                return;
            }
        }

        public void FileRemove() 
        {
            if (m_FileRemoveDelegate != null)
            {
                m_FileRemoveDelegate();
                return;
            }
        }

        public void SelectChange() 
        {
            if (m_SelectChangeDelegate != null)
            {
                m_SelectChangeDelegate();
                return;
            }
        }

        public void ResourceChange() 
        {
            if (m_ResourceChangeDelegate != null)
            {
                m_ResourceChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// The command string is forwarded unchanged. Null or empty strings are passed through
        /// without a check.
        /// </summary>
        public void CommandStart(string command) 
        {
            if (m_CommandStartDelegate != null)
            {
                m_CommandStartDelegate(command);
                return;
            }
        }

        /// <summary>
        /// No command name is passed, so the handler has to rely on the order of earlier calls to
        /// know what was suspended.
        /// </summary>
        public void CommandSuspend() 
        {
            if (m_CommandSuspendDelegate != null)
            {
                m_CommandSuspendDelegate();
                return;
            }
        }

        public void CommandResume() 
        {
            if (m_CommandResumeDelegate != null)
            {
                m_CommandResumeDelegate();
                return;
            }
        }

        public void CommandEnd(string command) 
        {
            if (m_CommandEndDelegate != null)
            {
                m_CommandEndDelegate(command);
                return;
            }
        }

        /// <summary>
        /// The exec start and end calls read their own fields, apart from CommandStart and
        /// CommandEnd, so a handler on one pair is not triggered by the other.
        /// </summary>
        public void CommandExecStart(string command) 
        {
            if (m_CommandExecStartDelegate != null)
            {
                m_CommandExecStartDelegate(command);
                return;
            }
        }

        public void CommandExecEnd(string command) 
        {
            if (m_CommandExecEndDelegate != null)
            {
                m_CommandExecEndDelegate(command);
                return;
            }
        }

        public void TextEditStart() 
        {
            if (m_TextEditStartDelegate != null)
            {
                m_TextEditStartDelegate();
                return;
            }
        }

        public void TextEditEnd() 
        {
            if (m_TextEditEndDelegate != null)
            {
                m_TextEditEndDelegate();
                return;
            }
        }

        public void PickupObject() 
        {
            if (m_PickupObjectDelegate != null)
            {
                m_PickupObjectDelegate();
                return;
            }
        }

        /// <summary>
        /// DataChange takes no arguments and is separate from SchDataChange and Sch_DataChange. A
        /// handler here receives no circuit or data name.
        /// </summary>
        public void DataChange() 
        {
            if (m_DataChangeDelegate != null)
            {
                m_DataChangeDelegate();
                return;
            }
        }

        public void CursorEnterCanvas() 
        {
            if (m_CursorEnterCanvasDelegate != null)
            {
                m_CursorEnterCanvasDelegate();
                return;
            }
        }

        public void CursorLeaveCanvas() 
        {
            if (m_CursorLeaveCanvasDelegate != null)
            {
                m_CursorLeaveCanvasDelegate();
                return;
            }
        }

        /// <summary>
        /// The MDI child and window activation calls each dispatch to their own field; activating
        /// and deactivating are not paired or checked here.
        /// </summary>
        public void MDIChildActivate() 
        {
            if (m_MDIChildActivateDelegate != null)
            {
                m_MDIChildActivateDelegate();
                return;
            }
        }

        public void MDIChildDeactivate() 
        {
            if (m_MDIChildDeactivateDelegate != null)
            {
                m_MDIChildDeactivateDelegate();
                return;
            }
        }

        public void WindowActivate() 
        {
            if (m_WindowActivateDelegate != null)
            {
                m_WindowActivateDelegate();
                return;
            }
        }

        public void WindowDeactivate() 
        {
            if (m_WindowDeactivateDelegate != null)
            {
                m_WindowDeactivateDelegate();
                return;
            }
        }

        /// <summary>
        /// The resize call carries no size; a handler must read the new dimensions from somewhere
        /// else.
        /// </summary>
        public void WindowResize() 
        {
            if (m_WindowResizeDelegate != null)
            {
                m_WindowResizeDelegate();
                return;
            }
        }

        /// <summary>
        /// Button, x and y reach m_ClickDelegate in that order with no range check, so negative
        /// coordinates pass through as they arrive.
        /// </summary>
        public void Click(short button, int x, int y) 
        {
            if (m_ClickDelegate != null)
            {
                m_ClickDelegate(button, x, y);
                return;
            }
        }

        /// <summary>
        /// Same arguments as Click but a separate field, so a handler on m_ClickDelegate alone is
        /// not called for double clicks.
        /// </summary>
        public void DblClick(short button, int x, int y) 
        {
            if (m_DblClickDelegate != null)
            {
                m_DblClickDelegate(button, x, y);
                return;
            }
        }

        /// <summary>
        /// DesignOpen and DesignClose carry no design name, unlike EditSheetStart, which passes
        /// one.
        /// </summary>
        public void DesignOpen() 
        {
            if (m_DesignOpenDelegate != null)
            {
                m_DesignOpenDelegate();
                return;
            }
        }

        public void DesignClose() 
        {
            if (m_DesignCloseDelegate != null)
            {
                m_DesignCloseDelegate();
                return;
            }
        }

        /// <summary>
        /// Handlers run synchronously, so this call does not return to its caller until every
        /// attached handler has finished.
        /// </summary>
        public void MainWindowClose() 
        {
            if (m_MainWindowCloseDelegate != null)
            {
                m_MainWindowCloseDelegate();
                return;
            }
        }

        /// <summary>
        /// PathRscChange, LcdbPathRscChange and ExtLibRscChange are three distinct calls with three
        /// distinct fields; a handler must be set on each one it cares about.
        /// </summary>
        public void PathRscChange() 
        {
            if (m_PathRscChangeDelegate != null)
            {
                m_PathRscChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// Last dispatch method; it follows the same check-then-call pattern as every method above.
        /// </summary>
        public void ExtLibRscChange() 
        {
            if (m_ExtLibRscChangeDelegate != null)
            {
                m_ExtLibRscChangeDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink and fill in its delegate
        /// fields.
        /// </summary>
        internal _ZDG_DEAppEvents_SinkHelper()
        {
            // Sets the cookie to zero before any handler is assigned; the dispatch methods never
            // change it afterwards.
            m_dwCookie = 0;
            // These explicit nulls match the default values fields already have. A new sink starts
            // with all 63 delegate fields empty, so every notification is ignored until a handler
            // is assigned.
            m_DRCEndDelegate = null;
            m_BeforeSheetCloseDelegate = null;
            m_BeforeSheetUpdateDelegate = null;
            m_Sch_DataChangeDelegate = null;
            m_Sch_CircuitChangeDelegate = null;
            m_Sch_SymbolChangeDelegate = null;
            m_SchDataChangeDelegate = null;
            m_SchCircuitChangeDelegate = null;
            m_SchSymbolChangeDelegate = null;
            m_ReferenceInitValueChangeDelegate = null;
            m_BeforeDRCDelegate = null;
            m_DragEnterDelegate = null;
            m_DragOverDelegate = null;
            m_DragLeaveDelegate = null;
            m_DropDelegate = null;
            m_VGateDbChangeDelegate = null;
            m_LcdbPathRscChangeDelegate = null;
            m_SchDataPropChangeDelegate = null;
            m_SchLargeDataChangeDelegate = null;
            m_VmDataRscAddDelegate = null;
            m_VmDataRscChangeDelegate = null;
            m_VmDataRscRemoveDelegate = null;
            m_EditSheetStartDelegate = null;
            m_EditSheetEndDelegate = null;
            m_CircuitLockFirstDelegate = null;
            m_CircuitLockLastDelegate = null;
            m_CircuitUnLockFirstDelegate = null;
            m_CircuitUnLockLastDelegate = null;
            m_SendProbeMsgDelegate = null;
            m_CBEventDelegate = null;
            m_SendMBProbeMsgDelegate = null;
            m_FileOpenDelegate = null;
            m_FileCloseDelegate = null;
            m_FileUpdateDelegate = null;
            m_FileCreateDelegate = null;
            m_FileRenameDelegate = null;
            m_FileRemoveDelegate = null;
            m_SelectChangeDelegate = null;
            m_ResourceChangeDelegate = null;
            m_CommandStartDelegate = null;
            m_CommandSuspendDelegate = null;
            m_CommandResumeDelegate = null;
            m_CommandEndDelegate = null;
            m_CommandExecStartDelegate = null;
            m_CommandExecEndDelegate = null;
            m_TextEditStartDelegate = null;
            m_TextEditEndDelegate = null;
            m_PickupObjectDelegate = null;
            m_DataChangeDelegate = null;
            m_CursorEnterCanvasDelegate = null;
            m_CursorLeaveCanvasDelegate = null;
            m_MDIChildActivateDelegate = null;
            m_MDIChildDeactivateDelegate = null;
            m_WindowActivateDelegate = null;
            m_WindowDeactivateDelegate = null;
            m_WindowResizeDelegate = null;
            m_ClickDelegate = null;
            m_DblClickDelegate = null;
            m_DesignOpenDelegate = null;
            m_DesignCloseDelegate = null;
            m_MainWindowCloseDelegate = null;
            m_PathRscChangeDelegate = null;
            // After this last assignment the object is fully built with no handlers; it only
            // starts forwarding notifications once code assigns these public fields.
            m_ExtLibRscChangeDelegate = null;
        }
    }
}
