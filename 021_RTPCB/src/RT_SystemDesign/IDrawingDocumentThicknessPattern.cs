using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("DF848725-DDF2-41F8-9F20-75798CC626C9")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingDocumentThicknessPattern
   {
      /// <summary>
      /// The id is the key that RemoveThicknessPattern uses.
      /// </summary>
      int GetId();
      bool GetIsSystem();

      string GetName();
      void SetName(string name);

      /// <summary>
      /// Thickness is exchanged as a string, while GetThicknessInMm returns the numeric value in
      /// millimetres.
      /// </summary>
      string GetThickness();
      void SetThickness(string length);

      /// <summary>
      /// Read-only; change the thickness through SetThickness.
      /// </summary>
      double GetThicknessInMm();
   }
}
