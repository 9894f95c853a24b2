/*
 * Declares an IUnknown-based COM interface for a heads-up display made only of placeholders. Its
 * first seven entries repeat IHeadsUpContentHandler's, because under COM interop a managed base
 * interface adds no slots, and eight more follow. Suffixes restart at 0 for the second block, so
 * DoNotUse_GetInHoverMode_0 is the eighth slot after IUnknown and DoNotUse_Update_7 the fifteenth.
 */
using System;
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
	/// <summary>
	/// The base listed here gives the managed type relationship only; the repeated names below hide
	/// the inherited ones and are what actually fill the first seven slots.
	/// </summary>
	[Guid("363AD1CA-A347-437D-A6A6-0CCED6602658")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHeadsUpDisplay : IHeadsUpContentHandler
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

        //---------------------------------------------
        void DoNotUse_GetInHoverMode_0 ();// HACK

        //---------------------------------------------
        void DoNotUse_SetInHoverMode_1 ();// HACK

        //---------------------------------------------
        void DoNotUse_GetOptions_2 ();// HACK

		//---------------------------------------------
        void DoNotUse_SetOptions_3 ();// HACK

        //---------------------------------------------
        void DoNotUse_GetVisible_4 ();// HACK

        //---------------------------------------------
        void DoNotUse_SetVisible_5 ();// HACK

        //---------------------------------------------
        void DoNotUse_ToggleTracking_6 ();// HACK        

        //---------------------------------------------
        void DoNotUse_Update_7 ();// HACK

    } //interface IHeadsUpDisplay
}
