using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("576FACDF-3EBC-4491-8DEC-A779B5E8F0E2")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IModuleDrawingObject : IParametrizedDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// Returns the title as a linked property, not a plain string.
      /// </summary>
      ILinkedPropertySource GetTitle();

      double GetWidth();
      void SetWidth(double width);

      double GetHeight();
      void SetHeight(double height);

      /// <summary>
      /// Takes no arguments and returns nothing, so read the project afterwards through
      /// GetProjectName.
      /// </summary>
      void SelectProject();

      /// <summary>
      /// The source and board lists feed SetSource and SetBoard.
      /// </summary>
      string[] GetSources();

      AssemblyRevision[] GetRevisions();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetProjectName();
      void SetProjectName([MarshalAs(UnmanagedType.BStr)] string value);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetSource();
      void SetSource([MarshalAs(UnmanagedType.BStr)] string value);

      AssemblyRevision GetRevision();
      void SetRevision(AssemblyRevision revision);

      string[] GetBoards();

      /// <summary>
      /// Check this before calling SetBoard.
      /// </summary>
      bool CanSetBoard();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetBoard();
      void SetBoard([MarshalAs(UnmanagedType.BStr)] string value);

      FillStyle GetFillStyle();
      void SetFillStyle(FillStyle fillStyle);

      /// <summary>
      /// Check this before changing entries.
      /// </summary>
      bool CanEditEntries();

      IDrawingObjectEntry[] GetEntries();

      /// <summary>
      /// Call this with the same array you will pass to MergeEntries.
      /// </summary>
      bool CanMergeEntries(IDrawingObjectEntry[] entries);
      void MergeEntries(IDrawingObjectEntry[] entries);

      /// <summary>
      /// Check that the entry can be split before calling SplitEntry.
      /// </summary>
      bool CanSplitEntry(IDrawingObjectEntry entry);
      void SplitEntry(IDrawingObjectEntry entry);

      IDrawingObjectFunctionalBlock[] GetFunctionalBlocks();

      /// <summary>
      /// Takes no arguments. The new block is read back through GetFunctionalBlocks.
      /// </summary>
      void AddFunctionalBlock();

      void RemoveFunctionalBlock(IDrawingObjectFunctionalBlock block);

      /// <summary>
      /// New entries are read back through GetEntries.
      /// </summary>
      void AddEntry();
      void RemoveEntries(IDrawingObjectEntry[] items);
   }
}
