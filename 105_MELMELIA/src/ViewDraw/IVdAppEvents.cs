/*
 * Declares the host application's outgoing event interface and its .NET side. IVdAppEvents lists
 * four callbacks by dispatch ID, and each delegate matches one callback's signature.
 * IVdAppEvents_Event exposes them as ordinary events through ComEventInterface, so handlers can be
 * attached with +=. The handler signatures in DxDesignerNotificationController match these
 * delegates.
 */
namespace ViewDraw
{
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// IDispatch only: the host calls these methods by dispatch ID, so the IDs must match the
	/// host's numbering, not the declaration order.
	/// </summary>
	[ComImport()]
	[Guid("B8CC7991-E03E-11D1-BE05-00A0C9204FDC")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier()]
	public interface IVdAppEvents
	{
		
		/// <summary>
		/// PreserveSig keeps each signature as declared instead of mapping returned HRESULTs to
		/// exceptions.
		/// </summary>
		[DispId(2)]
		[PreserveSig()]
		void Shutdown();
		
		[DispId(8)]
		[PreserveSig()]
		void DocumentModified();
		
		[DispId(40)]
		[PreserveSig()]
		void ProjectChanged([MarshalAs(UnmanagedType.Interface)] IProjectData ProjectData);
		
		[DispId(49)]
		[PreserveSig()]
		void ProjectClosed();
	}
	
	[TypeIdentifier(@"4adef4e1-690a-11ce-9261-0020c5e26659", @"ViewDraw.IVdAppEvents_ShutdownEventHandler")]
	public delegate void IVdAppEvents_ShutdownEventHandler();
	
	[TypeIdentifier(@"4adef4e1-690a-11ce-9261-0020c5e26659", @"ViewDraw.IVdAppEvents_DocumentModifiedEventHandler")]
	public delegate void IVdAppEvents_DocumentModifiedEventHandler();
	
	[TypeIdentifier(@"4adef4e1-690a-11ce-9261-0020c5e26659", @"ViewDraw.IVdAppEvents_ProjectChangedEventHandler")]
	public delegate void IVdAppEvents_ProjectChangedEventHandler([MarshalAs(UnmanagedType.Interface)] IProjectData ProjectData);
	
	[TypeIdentifier(@"4adef4e1-690a-11ce-9261-0020c5e26659", @"ViewDraw.IVdAppEvents_ProjectClosedEventHandler")]
	public delegate void IVdAppEvents_ProjectClosedEventHandler();
	
	/// <summary>
	/// The attribute names IVdAppEvents as the source interface these events bind to.
	/// </summary>
	[TypeIdentifier(@"4adef4e1-690a-11ce-9261-0020c5e26659", @"ViewDraw.IVdAppEvents_Event")]
	[ComEventInterface(typeof(IVdAppEvents), typeof(IVdAppEvents))]
	public interface IVdAppEvents_Event
	{
		
		event IVdAppEvents_ShutdownEventHandler Shutdown;
		
		event IVdAppEvents_DocumentModifiedEventHandler DocumentModified;
		
		event IVdAppEvents_ProjectChangedEventHandler ProjectChanged;
		
		event IVdAppEvents_ProjectClosedEventHandler ProjectClosed;
	}
}
