using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("67D7D8A7-BB7D-4316-B85C-920E405D3638")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IModuleEntryDrawingObject : IParametrizedDrawingPrimitive
   {
      EntryType GetEntryType();
      void SetEntryType(EntryType entryType);

      /// <summary>
      /// Read-only counts.
      /// </summary>
      int GetNumberOfPins();
      int GetEntryNumber();

      bool GetIsSystem();
      void SetIsSystem(bool isSystem);
      /// <summary>
      /// Check this before calling SetIsSystem.
      /// </summary>
      bool CanChangeIsSystem();

      IDrawingObjectAddress[] GetAddresses();
      IDrawingObjectMatedPartMap[] GetMatedParts();
      /// <summary>
      /// Maps pins for a map from GetMatedParts, using the given mapping type.
      /// </summary>
      void MapPins(IDrawingObjectMatedPartMap selectedMatedPartMap, PinMappingType mappingType);
   }
}
