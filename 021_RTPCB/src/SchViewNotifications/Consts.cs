/*
 * Defines the integer codes for notifications sent to schematic views, covering adding, deleting
 * and updating objects, selection, zooming and panning, sheet activation, component edits, batch
 * updates and settings changes. Each code is a compile-time constant, so its value is copied into
 * every assembly that uses it, and changing a number means rebuilding those assemblies. Receivers
 * can tell notifications apart only by these numbers, so every code must stay distinct.
 */
using System;

namespace SchViewNotifications
{
    public class Consts
    {
        /// <summary>
        /// Codes run from 0 to 9 and then from 13 to 53; 10, 11 and 12 have no constant here, so a
        /// new code taken from that gap or from above 53 won't clash with an existing one.
        /// </summary>
        public const Int32 cViewNotification_AddGrafObject = 0;
        public const Int32 cViewNotification_DeleteGrafObject = 1;
        public const Int32 cViewNotification_Update_ForGrafObject = 2;
        public const Int32 cViewNotification_SelectionChanged = 3;
        public const Int32 cViewNotification_FullUpdate = 4;
        /// <summary>
        /// BeginUpdate and EndUpdate take the adjacent codes 5 and 6 and are named as a start and
        /// end pair, like BeginBatchUpdate and EndBatchUpdate at 50 and 51.
        /// </summary>
        public const Int32 cViewNotification_BeginUpdate = 5;
        public const Int32 cViewNotification_EndUpdate = 6;
        public const Int32 cViewNotification_Redraw = 7;
        public const Int32 cViewNotification_Export_ToScreen_Invert = 8;
        public const Int32 cViewNotification_Export_ToScreen_Show = 9;
        public const Int32 cViewNotification_AdjustForResizedWindow = 13;
        public const Int32 cViewNotification_ZoomOnRect = 14;
        public const Int32 cViewNotification_ZoomOnBoundingRect = 15;
        public const Int32 cViewNotification_ZoomOnNewDocument = 16;
        public const Int32 cViewNotification_ZoomIn = 17;
        public const Int32 cViewNotification_ZoomOut = 18;
        public const Int32 cViewNotification_ZoomPan = 19;
        public const Int32 cViewNotification_ZoomRedraw = 20;
        public const Int32 cViewNotification_UpdateLogicalCursorPosition = 21;
        public const Int32 cViewNotification_PrepareForDrawing = 22;
        public const Int32 cViewNotification_AutopanByArrowKeys = 23;
        public const Int32 cViewNotification_SetState_VirtualWorld = 24;
        public const Int32 cViewNotification_PhysicalSheetActivated = 25;
        public const Int32 cViewNotification_ClearPhysicalSheets = 26;
        public const Int32 cViewNotification_RefreshPhysicalSheetTabs = 27;
        public const Int32 cViewNotification_Navigate = 28;
        public const Int32 cViewNotification_FilterChanging = 29;
        public const Int32 cViewNotification_ZoomOnCursor = 30;
        public const Int32 cViewNotification_InvalidateRectangle = 31;
        public const Int32 cViewNotification_PinChange = 32;
        public const Int32 cViewNotification_AddComponent = 33;
        public const Int32 cViewNotification_RemoveComponent = 34;
        public const Int32 cViewNotification_RemoveCurrentPart = 35;
        public const Int32 cViewNotification_RemoveCurrentDisplayMode = 36;
        public const Int32 cViewNotification_RenameComponent = 37;
        public const Int32 cViewNotification_ZoomComponent = 38;
        public const Int32 cViewNotification_StoreZoomingInfo = 39;
        public const Int32 cViewNotification_ClearZoomingInfo = 40;
        public const Int32 cViewNotification_YieldToView = 41;
        public const Int32 cViewNotification_LogicalSheetActivated = 42;
        /// <summary>
        /// ScrapCompiling and ScrapCompiled, codes 43 and 44, are named as the before and after
        /// stages of the same step.
        /// </summary>
        public const Int32 cViewNotification_ScrapCompiling = 43;
        public const Int32 cViewNotification_ScrapCompiled = 44;
        public const Int32 cViewNotification_EditorTabUpdate = 45;
        public const Int32 cViewNotification_VCSStatusChange = 46;
        public const Int32 cViewNotification_ProjectVariantChanged = 47;
        public const Int32 cViewNotification_UnitsChanged = 48;
        public const Int32 cViewNotification_SchLibraryCurrentPartChanged = 49;
        public const Int32 cViewNotification_BeginBatchUpdate = 50;
        public const Int32 cViewNotification_EndBatchUpdate = 51;
        public const Int32 cViewNotification_SaveUISettings = 52;
        public const Int32 cViewNotification_VirtualWorldChanged = 53;
    }
}
