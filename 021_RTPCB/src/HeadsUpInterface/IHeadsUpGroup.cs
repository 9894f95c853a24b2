/*
 * Declares an IUnknown-based COM interface for a heads-up group in which only
 * AssignSystemOptionsFont is callable; three placeholders hold slots 0 to 2 so it lands on slot 3,
 * taking a THeadsUpSectionKind by value.
 */
using System;
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
	[Guid("7D5A3D00-07F8-4BA7-B4E4-4529A965B2DE")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHeadsUpGroup
    {
        //---------------------------------------------
        void DoNotUse_AddColumn_0 ();// HACK

        //---------------------------------------------
        void DoNotUse_AddRow_1 ();// HACK

        //---------------------------------------------
        void DoNotUse_GetFont_2 ();// HACK

        //---------------------------------------------
        void AssignSystemOptionsFont (THeadsUpSectionKind argSection);
        //---------------------------------------------

	} //interface IHeadsUpGroup

} //namespace HeadsUpInterface
