/*
 * Declares a COM contract for tracing across documents. FinishTracing comes in two overloads, one
 * taking a server document and one a project path, each with a one-byte argUnDimm flag.
 * TraceOpenedDocument takes a server document.
 */
namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents the _IMultiDocumentSignalTrace Interface
    /// </summary>
    [ComVisible(true)]
    [Guid("F6E5D290-563A-4011-9A8A-CF89F7904DA4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiDocumentSignalTrace {
        
        /// <summary>
        /// Still occupies the first slot after the three IUnknown methods, so removing it would
        /// shift FinishTracing and every later method.
        /// </summary>
        void DoNotUse_StartTracing_0();
        
        void FinishTracing(
                    [MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argDoc, 
                    [MarshalAs(UnmanagedType.I1)] bool argUnDimm);
        
        void FinishTracing(
                    [MarshalAs(UnmanagedType.BStr)] string argProjectPath, 
                    [MarshalAs(UnmanagedType.I1)] bool argUnDimm);
        
        void TraceOpenedDocument([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argDoc);
    }
}
