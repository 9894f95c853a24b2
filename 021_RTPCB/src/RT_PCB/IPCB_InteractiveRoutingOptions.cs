/*
 * Declares the COM contract for interactive routing options. The option set moves to and from
 * parameter text through Import_ and Export_ pairs, including Version3 and Version4 forms, and
 * single values are read and written through GetState_ and SetState_ members. All parameter text
 * travels in a StringBuilder marshalled as a wide-character string. Declaration order is the
 * vtable layout of this IUnknown-based interface, so members cannot be reordered.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
   [ComVisible(true)]
   [Guid("4E613AF2-C436-42A4-965E-6BC117FE892B")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_InteractiveRoutingOptions : IPCB_AbstractOptions
   {
      // Methods:
      TOptionsObjectId GetState_ObjectID();
      void SetState_ObjectID(TOptionsObjectId argOId);
      /// <summary>
      /// A StringBuilder marshalled as LPWStr passes in a null-terminated UTF-16 buffer and copies
      /// whatever the callee wrote back into the same builder. For Import_ calls, the builder
      /// carries the text in.
      /// </summary>
      void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      /// <summary>
      /// For Export_ calls, the callee writes into a buffer sized from the builder's Capacity, so
      /// the caller must set Capacity large enough before the call; text beyond it has nowhere to
      /// go.
      /// </summary>
      void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      /// <summary>
      /// The Version4 and Version3 forms mirror the plain pair: each Import_ takes the display unit
      /// alongside the text, and each Export_ takes only the builder.
      /// </summary>
      void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      /// <summary>
      /// The address comes back as a bare IntPtr, so interop counts no reference for it and it
      /// carries no lifetime of its own.
      /// </summary>
      IntPtr I_ObjectAddress();

      TPlaceTrackMode GetState_PlaceTrackMode();

      /// <summary>
      /// This layer uses TV6_Layer, not the Basic.TV7_Layer type used by the process interfaces.
      /// </summary>
      TV6_Layer GetState_OldTrackDrawLayer();

      /// <summary>
      /// All the X, Y, radius, angle and size values here cross as explicit 32-bit ints.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_TrackArcX();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_TrackArcY();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_TrackArcRadius();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_TrackArcAngle1();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_TrackArcAngle2();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackArcX();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackArcY();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackArcRadius();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackArcAngle1();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackArcAngle2();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldTrackDrawSize();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldMidx();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldMidy();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldCx();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_OldCy();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_EndLineX();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_EndLineY();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_Midx();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_MidY();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_StartX();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_StartY();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_Beginx();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_Beginy();
      /// <summary>
      /// The setters start only after every getter, in the same member order as the getters, and
      /// that grouping is part of the slot layout.
      /// </summary>
      void SetState_PlaceTrackMode(TPlaceTrackMode argValue);

      void SetState_OldTrackDrawLayer(TV6_Layer argValue);
      void SetState_TrackArcX([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_TrackArcY([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_TrackArcRadius([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_TrackArcAngle1([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_TrackArcAngle2([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackArcX([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackArcY([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackArcRadius([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackArcAngle1([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackArcAngle2([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldTrackDrawSize([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldMidx([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldMidy([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldCx([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_OldCy([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_EndLineX([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_EndLineY([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_Midx([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_MidY([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_StartX([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_StartY([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_Beginx([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_Beginy([MarshalAs(UnmanagedType.I4)] int argValue);
      /// <summary>
      /// These three exports have no matching Import_ member in this interface. Like the other
      /// exports, they write into the caller's StringBuilder, which must have room for the result.
      /// </summary>
      void Export_ToParameters_GeneralOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      void Export_ToParameters_LayerOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
      void Export_ToParameters_LayerOptions_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
   }
}
