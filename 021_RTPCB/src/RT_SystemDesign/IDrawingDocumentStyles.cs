using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("714964C5-849A-4DC3-BA2C-34E93C45C98E")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingDocumentStyles
   {
      /// <summary>
      /// Returns a snapshot array of pattern objects. Call it again after adding or removing a
      /// pattern.
      /// </summary>
      IDrawingDocumentDashPattern[] GetDashPatterns();
      /// <summary>
      /// Takes no arguments, so the new pattern's settings are chosen by the implementation.
      /// </summary>
      void AddDashPattern();
      /// <summary>
      /// Removal is by the id that the pattern reports through GetId.
      /// </summary>
      void RemoveDashPattern(int id);
      /// <summary>
      /// Has a thickness counterpart below, and the two are reset separately.
      /// </summary>
      void ResetDashPatterns();

      IDrawingDocumentThicknessPattern[] GetThicknessPatterns();
      void AddThicknessPattern();
      void RemoveThicknessPattern(int id);
      void ResetThicknessPatterns();
   }
}
