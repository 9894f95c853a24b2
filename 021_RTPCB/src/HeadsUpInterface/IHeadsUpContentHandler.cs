/*
 * Declares two IUnknown-based COM interfaces made only of placeholders: one reserves seven vtable
 * slots, the other one, so the interface pointers can be held and passed from managed code and
 * derived interfaces keep their offsets.
 */
using System;
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
	/// <summary>
	/// The suffixes 0 to 6 give each placeholder's slot after the three IUnknown methods, so the
	/// two AddContentHandler and two RemoveContentHandler entries, though alike in name, are
	/// distinct slots.
	/// </summary>
	[Guid("870174C7-027F-4696-A08D-E1DB173915EF")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHeadsUpContentHandler
    {
        //---------------------------------------------
        void DoNotUse_ClearContentHandlers_0 ();// HACK

        //---------------------------------------------
        void DoNotUse_AddContentHandler_1 ();// HACK

		//---------------------------------------------
        void DoNotUse_AddContentHandler_2 ();// HACK

        //---------------------------------------------
        void DoNotUse_RemoveContentHandler_3 ();// HACK

        //---------------------------------------------
        void DoNotUse_RemoveContentHandler_4 ();// HACK

        //---------------------------------------------
        void DoNotUse_AddGroup_5 ();// HACK        

        //---------------------------------------------
        void DoNotUse_ClearContent_6 ();// HACK
	};
    [Guid("5F2E09A8-E246-4E25-949B-AB7A24FA194B")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHeadsUpContentHandlerIntf
    {
        //---------------------------------------------
        void DoNotUse_HandleHeadsUpContent_0 ();// HACK
    };
}
