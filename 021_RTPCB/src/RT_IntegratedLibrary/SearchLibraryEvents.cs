using System.Runtime.InteropServices;

// Host type of RT_IntegratedLibrary the component search calls back into; members are those the code calls.
namespace RT_IntegratedLibrary
{
    /// <summary>
    /// Receives the progress of an advanced library search: its start, then batches of found
    /// components.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISearchLibraryEventHandler
    {
        void HandleStart();

        void HandleProgress(ISearchComponentResultList argResult, [MarshalAs(UnmanagedType.BStr)] string argMessage);
    }
}
