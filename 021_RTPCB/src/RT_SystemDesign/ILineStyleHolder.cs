using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("3FA03DF7-3148-4C50-BBE7-BDFEAAF14967")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface ILineStyleHolder
   {
      /// <summary>
      /// Shared by lines, arcs, shapes and modules. The colour is a packed uint.
      /// </summary>
      uint GetLineColor();
      void SetLineColor(uint value);

      /// <summary>
      /// Preset ids are VARIANTs, so match them against GetLineThicknessPresets.
      /// </summary>
      object GetThicknessPresetId();
      void SetThicknessPresetId(object value);

      object GetDashPatternPresetId();
      void SetDashPatternPresetId(object value);

      LineStyle GetLineStyle();
      void SetLineStyle(LineStyle lineStyle);

      /// <summary>
      /// Read-only settings.
      /// </summary>
      LineStyleSettings GetLineStyleSettings();

      LineThicknessPreset[] GetLineThicknessPresets();
   }
}
