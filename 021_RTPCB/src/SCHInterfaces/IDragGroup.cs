/*
 * Declares a COM interface that moves, rotates and mirrors a set of graphical objects, snaps them
 * to a view and clears their wire and connection data. It also draws the set inverted on screen
 * and wraps the interactive editing step. As with the other IUnknown interfaces here, methods bind
 * to vtable slots by declared order, and failing HRESULTs are raised as exceptions.
 */
namespace SCHInterfaces
{
   using System.Runtime.InteropServices;
   using Rt_Schematic;
   using rt_basic;
   using Basic;
   
   [ComVisibleAttribute(true)]
   [GuidAttribute("57F9DEA3-8B66-4CEC-A729-727B25667558")]
   [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IDragGroup
   {
      void MoveByXY([In()] int argDx, [In()] int argDy);
      void RotateBy90([In()] TLocation argCenter, [In()] TRotationBy90 argRotation);
      void MirrorX([In()] TLocation argxis);
      void MirrorY([In()] TLocation argxis);
      void SnapToHotSpot([MarshalAs(UnmanagedType.Interface)] [In()] ISCH_GraphicalViewInterface argView);
      /// <summary>
      /// Both rectangles go by reference and may be rewritten by the callee. The one-byte bool is
      /// the call's own result, returned alongside them.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetBoundingRectangle(ref TCoordRect argR1, ref TCoordRect argR2);
      void ResetWiresCrossOverArrays();
      void RemoveConnections();
      void Export_ToScreen_Invert([MarshalAs(UnmanagedType.Interface)] [In()] ISCH_GraphicalViewInterface argView);
      [return: MarshalAs(UnmanagedType.I1)]
      bool RedrawJunctionsIfNeeded();
      void SetupToMoveObject([MarshalAs(UnmanagedType.Interface)] [In()] IGraphicalObject argObjectToMove);
      [return: MarshalAs(UnmanagedType.I1)]
      bool HasLockedObject();
      void Moved();
      void DoFinalize();
      void PrepareForInteractive();
      /// <summary>
      /// The outcome of the interactive step is passed back in as a one-byte bool.
      /// </summary>
      void UpdateAfterInteractive([MarshalAs(UnmanagedType.I1)] [In()] bool argInteractiveResult);
      void SetDocumentWindow([MarshalAs(UnmanagedType.Interface)] [In()] ISCH_DocumentInterface argDWin);
      [return: MarshalAs(UnmanagedType.Interface)]
      IGraphicalObject GetMovingObject();
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchDocument SchDocument();
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsRedrawRequired();
   }
}
