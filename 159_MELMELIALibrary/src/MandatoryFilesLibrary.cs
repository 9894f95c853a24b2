/*
 * Serves a fixed, in-memory set of built-in library files through the IXJEaseLibrary interface:
 * nine two-pin connection definitions and one shared globals script. GetInstance creates a single
 * instance lazily, and its constructor registers every file through AddFile. AddFile stores each
 * file in a flat list, places it in a category tree under an unnamed root built from
 * slash-separated paths, and indexes that category by its numeric id. Lookups and searches scan
 * the flat list. MakeCategoryHierarchy builds a fresh tree for any subset of files by looking up
 * their category ids in that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Preamble;
using System.Text;

namespace MELMELIA.Library
{
  public sealed class MandatoryFilesLibrary : IXJEaseLibrary
  {
    /// <summary>
    /// The constructor is private, so this is the only way to get the library; the default
    /// Lazy&lt;T&gt; mode runs the constructor once even when several threads ask at the same time.
    /// </summary>
    public static MandatoryFilesLibrary GetInstance()
    {
      return m_instance.Value;
    }

    public int BuildNumber => 0;
    public Guid Id => LibraryIds.Melmelia;
    public string Description => "";
    public string Name => "MELMELIA Library";

    /// <summary>
    /// The root has no name and is never returned itself, so callers see its children, such as
    /// "Connections (PDD files)" and "Globals".
    /// </summary>
    public IEnumerable<Category> TopLevelCategories => m_root.SubCategories;

    MandatoryFilesLibrary()
    {
      // Field initializers run before this body, so m_root, m_files and m_allCategories already
      // exist when AddFiles fills them.
      AddFiles();
    }

    public void Dispose()
    {
    }

    public LibraryFile GetFile(string filename, Guid libraryId)
    {
      // The library id is ignored, and the search is by name only.
      return GetFile(filename);
    }

    /// <summary>
    /// Matches the whole file name, ignoring case, and returns the first match; List.Find gives
    /// null when nothing matches.
    /// </summary>
    public LibraryFile GetFile(string fileName) => m_files.Find(lf => lf.FileName.Equals(fileName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Results are produced lazily by the iterator, so nothing is scanned until the caller
    /// enumerates them.
    /// </summary>
    public IEnumerable<LibraryFile> SearchFiles(string text, params FileType[] typesToFind)
    {
      var filesOfTypes = m_files.Where(f => typesToFind.Contains(f.Type));
      // Splitting on spaces and dropping empty entries turns "term resistor" into two terms; blank
      // text gives no terms, and All over no terms is true, so every file of the requested types
      // is returned.
      var searchStrings = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

      foreach (var file in filesOfTypes)
      {
        // Every term must appear in the file name or in the description, ignoring case, though
        // different terms may match different fields. For example, "bias resistor" matches "Bias
        // Term Resistor.pdd".
        if (searchStrings.All(s => file.FileName.Contains(s, StringComparison.OrdinalIgnoreCase) || file.Description.Contains(s, StringComparison.OrdinalIgnoreCase)))
        {
          yield return file;
        }
      }
    }

    public IEnumerable<LibraryFile> SearchFiles(string text, LibraryFileProperty searchType, params FileType[] typesToFind)
    {
      var results = SearchFiles(text, typesToFind);
      // The text search runs first, and the same text and property then narrow its results
      // further.
      return LibraryFileSearchResultsFilter.FilterResultsByProperty(results, text, searchType);
    }

    /// <summary>
    /// Builds a separate tree, so m_root and its file lists are left untouched. Files whose
    /// CategoryId is not in the index are skipped.
    /// </summary>
    public IEnumerable<Category> MakeCategoryHierarchy(IEnumerable<LibraryFile> files)
    {
      var root = new MandatoryFilesCategory(null);

      foreach (var f in files)
      {
        if (m_allCategories.TryGetValue(f.CategoryId, out var category))
        {
          var targetCategory = root.GetDescendant(category.Path);
          // The id is copied before AddFile, which stamps the category's id onto the file, so the
          // file keeps the CategoryId it already had and can still be found in m_allCategories
          // afterwards.
          targetCategory.Id = category.Id;
          targetCategory.AddFile(f);
        }
      }

      return root.SubCategories;
    }

    public IEnumerable<LibraryFile> SearchByPartNumber(string partNumber)
    {
      // Always empty, because MandatoryLibraryFile reports no part numbers.
      return Enumerable.Empty<LibraryFile>();
    }

    public bool CheckCompatibility(Version version) => true;

    public string GetFullFilename(LibraryFile file)
    {
      // Returns the bare file name with no directory, since the contents live in memory rather
      // than on disk.
      return file.FileName;
    }

    /// <summary>
    /// Category node for this library. It finds children by exact, case-sensitive name and creates
    /// them on demand, so a path resolves to the same node each time it is requested.
    /// </summary>
    private class MandatoryFilesCategory : Category
    {
      public MandatoryFilesCategory(string name) : base(name)
      {
        // Interlocked makes the increment atomic across threads. With the counter starting at 1,
        // the first category constructed gets id 2.
        Id = System.Threading.Interlocked.Increment(ref m_nextId);
      }

      public override IEnumerable<LibraryFile> Files => m_files;

      public override Guid LibraryId => LibraryIds.Melmelia;

      public void AddFile(LibraryFile file)
      {
        m_files.Add(file);
        // Overwrites the file's CategoryId, which ties each file to the category it was added to
        // last.
        file.CategoryId = Id;
      }

      /// <summary>
      /// Resolves the path one segment per call. "Connections (PDD files)/Two Pin Definitions"
      /// calls GetChild("Connections (PDD files)") and then recurses with "Two Pin Definitions",
      /// which has no slash and ends at GetChild. A path without a slash, such as "Globals", is a
      /// direct child.
      /// </summary>
      public MandatoryFilesCategory GetDescendant(string categoryPath)
      {
        var separatorIndex = categoryPath.IndexOf('/');

        if (separatorIndex < 0)
        {
          var name = categoryPath;
          return GetChild(name);
        }

        var startStr = categoryPath.Remove(separatorIndex);
        var endStr = categoryPath.Substring(separatorIndex + 1);
        return GetChild(startStr).GetDescendant(endStr);
      }

      /// <summary>
      /// Returns the first existing child with this name. If there is none, it creates a new
      /// category whose parent is this node.
      /// </summary>
      MandatoryFilesCategory GetChild(string name)
      {
        var child = (MandatoryFilesCategory)SubCategories.FirstOrDefault(c => c.Name == name);
        if (child == null)
        {
          child = new MandatoryFilesCategory(name);
          child.Parent = this;
        }
        return child;
      }

      /// <summary>
      /// Static, so it is shared by every category instance in the process rather than by one tree.
      /// </summary>
      static long m_nextId = 1;
      private readonly List<LibraryFile> m_files = new List<LibraryFile>();
    }

    private static readonly Lazy<MandatoryFilesLibrary> m_instance = new Lazy<MandatoryFilesLibrary>(() => new MandatoryFilesLibrary());
    private readonly MandatoryFilesCategory m_root = new MandatoryFilesCategory(null);
    /// <summary>
    /// Maps a category id to its category in the m_root tree so that MakeCategoryHierarchy can
    /// recover a file's path from its CategoryId.
    /// </summary>
    private readonly Dictionary<long, MandatoryFilesCategory> m_allCategories = new Dictionary<long, MandatoryFilesCategory>();
    private readonly List<LibraryFile> m_files = new List<LibraryFile>();

    private void AddFiles()
    {
      // In these verbatim strings a doubled quote stands for one quote character. The checksum
      // argument is stored as given and is not computed from the content.
      AddFile("AC Coupling Capacitor.pdd", "AC Coupling Capacitor", "AC Coupling Capacitor", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "21c344d0cb7484401e83c30a88eb42d2", @"COMPAT_VERSION := 2;
DESCRIPTION := ""AC Coupling Capacitor"";

CONNECTION LIST
  COUPLE 1 TO 2;
END;
");
      AddFile("Bias Term Resistor.pdd", "Bias Term Resistor", "Bias Termination Resistor", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "f76eb6fbb14b3d108cd40e6f986503c9", @"COMPAT_VERSION := 4;
DESCRIPTION := ""Bias Termination Resistor"";

CONNECTION LIST
  BIAS_TERM 1 TO 2;
END;
");
      AddFile("Diff Term Resistor.pdd", "Diff Term Resistor", "Differential Termination Resistor", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "f78d62c4451e9cea6090d415cc02b96a", @"COMPAT_VERSION := 3;
DESCRIPTION := ""Differential Termination Resistor"";

CONNECTION LIST
  DIFF_TERM 1 TO 2;
END;
");
      AddFile("Ferrite Bead.pdd", "Ferrite Bead", "Ferrite Bead", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "e0365857b96f8faf4146c69fddea1e9f", @"COMPAT_VERSION := 1;
DESCRIPTION := ""Ferrite Bead"";

CONNECTION LIST
  CONNECT 1 TO 2;
END;
");
      AddFile("Fuse.pdd", "Fuse", "Fuse", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "328566a1f44ac15544219f8da23b25f6", @"COMPAT_VERSION := 1;
DESCRIPTION := ""Fuse"";

CONNECTION LIST
  CONNECT 1 TO 2;
END;
");
      // The only file of type AdditionalCode, placed in the single-level "Globals" category, while
      // the other files share the two-level connection-definition path.
      AddFile("Globals.xje", "Globals", "", new Version("1.1"), FileType.AdditionalCode, "Globals", "21e716e7f0ba6a6c59252fa3ec6538c6", @"//------------------------------------------------------------
// Standard constants and functions used for MELMELIA testing
//
// Copyright (c) 2004-2020 MELMELIA Limited. All rights reserved.
// Licensed under MELMELIA's XJEase Code Licence
// (http://vendor.example/xjease_code_licence/)
//
// Disclaimer: MELMELIA makes no guarantees whatsoever about this
// code. You use it at your own risk.
//
// If you find any problems with this file, please contact
// support@vendor.example
//------------------------------------------------------------

// Global debug flag
INT DEBUG := FALSE;

// Standard return code from tests to indicate pass
CONST INT RESULT_PASS := 0;

// Standard return code from tests to indicate failure
CONST INT RESULT_FAIL := 1;

// Connection test reporting level
CONST INT CONNTEST_DEBUG_ALL      := 0;
CONST INT CONNTEST_DEBUG_DETAILED := 1;
CONST INT CONNTEST_DEBUG_NORMAL   := 2;
CONST INT CONNTEST_DEBUG_BRIEF    := 3;
CONST INT CONNTEST_DEBUG_NONE     := 4;

// MESSAGE_BOX icons
CONST INT MB_ICON_NONE        := 0;
CONST INT MB_ICON_ERROR       := 1;
CONST INT MB_ICON_QUESTION    := 2;
CONST INT MB_ICON_WARNING     := 3;
CONST INT MB_ICON_INFORMATION := 4;

// MESSAGE_BOX button selections
CONST INT MB_BUTTONS_OK                 := 0;
CONST INT MB_BUTTONS_OK_CANCEL          := 1;
CONST INT MB_BUTTONS_ABORT_RETRY_IGNORE := 2;
CONST INT MB_BUTTONS_YES_NO_CANCEL      := 3;
CONST INT MB_BUTTONS_YES_NO             := 4;
CONST INT MB_BUTTONS_RETRY_CANCEL       := 5;

// MESSAGE_BOX button return values
CONST INT MB_BUTTON_OK     := 1;
CONST INT MB_BUTTON_CANCEL := 2;
CONST INT MB_BUTTON_ABORT  := 3;
CONST INT MB_BUTTON_RETRY  := 4;
CONST INT MB_BUTTON_IGNORE := 5;
CONST INT MB_BUTTON_YES    := 6;
CONST INT MB_BUTTON_NO     := 7;

// Values to indicate function termination reason for post testing functions
CONST INT FUNCTIONTERMINATION_RETURNED             := 0x0;
CONST INT FUNCTIONTERMINATION_BROKEN_CHAIN         := 0x1;
CONST INT FUNCTIONTERMINATION_XJEASE_RUNTIME_ERROR := 0x2;
CONST INT FUNCTIONTERMINATION_OTHER_RUNTIME_ERROR  := 0x9;
CONST INT FUNCTIONTERMINATION_EXIT                 := 0x10;
CONST INT FUNCTIONTERMINATION_ABORTED              := 0x11;

// Standard formatting to be used with PRINT_FORMAT
CONST STRING ERROR_STYLE       := ""colour=red"";
CONST STRING WARNING_STYLE     := ""colour=darkorange"";
CONST STRING DEBUG_STYLE       := ""colour=darkgrey"";
CONST STRING TITLE_STYLE       := ""colour=teal, size=125%"";
CONST STRING DETAILS_STYLE     := ""colour=grey"";
CONST STRING USER_PROMPT_STYLE := ""size=125%"";

/// Check the JTAG chain is complete and contains the number of devices expected.
/// Prompts the operator to retry or exit if a problem is detected.
///
/// @param result Returns RESULT_PASS on success
/// @testfunction defaultenabled @groupname Check Chain
///
GLOBAL CheckChain()(INT result)
  // Specify if the option to retry should be provided
  INT RETRY_ON_ERROR := (TEST_FAIL_COUNT = 0);

  INT key;
  INT deviceCount;

  PRINT(""Checking the integrity of the JTAG chain.\n"");

  DO
    CHECKCHAIN()(deviceCount);

    IF DEBUG THEN
      PRINT_FORMAT(DEBUG_STYLE, ""Device Count := "", deviceCount, ""\nChain Devices := "", CHAIN_DEVICES, ""\n"");
    END;
  WHILE deviceCount != CHAIN_DEVICES
    // Exit immediately if not providing the option to retry
    IF !RETRY_ON_ERROR THEN
      PRINT_FORMAT(ERROR_STYLE, CIRCUIT_NAME, "" was not correctly detected.\n\n"");
      EXIT(RESULT_FAIL);
    END;

    // Flush key buffer
    DO WHILE GETKEY() END;

    PRINT_FORMAT(WARNING_STYLE, CIRCUIT_NAME, "" was not correctly detected.\n"");
    PRINT_FORMAT(WARNING_STYLE, ""Press space bar to try again, or Q to quit.\n\n"");

    DO
      key := WAITKEY();
    UNTIL (key = ' ') || (key = 'q') || (key = 'Q')
    END;

    IF key != ' ' THEN
      EXIT(RESULT_FAIL);
    END;
  END;

  result := RESULT_PASS;
END;
");
      AddFile("Inductor.pdd", "Inductor", "Inductor", new Version("1.0"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "4ed985aa6866f1632a767bb4a3d20182", @"COMPAT_VERSION := 1;
DESCRIPTION := ""Inductor"";

CONNECTION LIST
  CONNECT 1 TO 2;
END;
");
      AddFile("link (1-2).pdd", "link (1-2)", "", new Version("1.2"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "ac80d4ebc5d79953aa7179008cc218f6", @"//------------------------------------------------------------
// 3 pin link (pin 1 connected to pin 2) or 2 pin link (closed).
//
// Copyright (c) 2002-2011 MELMELIA Limited. All rights reserved.
// Licensed under MELMELIA's XJEase Code Licence
// (http://vendor.example/xjease_code_licence/)
//
// Disclaimer: MELMELIA makes no guarantees whatsoever about this
// code. You use it at your own risk.
//
// If you find any problems with this file, please contact
// support@vendor.example
//------------------------------------------------------------
COMPAT_VERSION := 1;
DESCRIPTION := """";

CONNECTION LIST
  CONNECT 1 TO 2;
END;
");
      AddFile("pull-resistor.pdd", "pull-resistor", "", new Version("1.3"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "efda653af65c78c07b7c336b3f8dffff", @"//------------------------------------------------------------
// Single pull resistor
//
// Copyright (c) 2002-2011 MELMELIA Limited. All rights reserved.
// Licensed under MELMELIA's XJEase Code Licence
// (http://vendor.example/xjease_code_licence/)
//
// Disclaimer: MELMELIA makes no guarantees whatsoever about this
// code. You use it at your own risk.
//
// If you find any problems with this file, please contact
// support@vendor.example
//------------------------------------------------------------
COMPAT_VERSION := 1;
DESCRIPTION := """";

CONNECTION LIST
  PULL 1 TO 2;
END;
");
      AddFile("resistor.pdd", "resistor", "", new Version("1.3"), FileType.Pdd, "Connections (PDD files)/Two Pin Definitions", "0f50eaa20000532fe8e52de4a44bb36a", @"//------------------------------------------------------------
// Low value resistor
//
// Copyright (c) 2002-2011 MELMELIA Limited. All rights reserved.
// Licensed under MELMELIA's XJEase Code Licence
// (http://vendor.example/xjease_code_licence/)
//
// Disclaimer: MELMELIA makes no guarantees whatsoever about this
// code. You use it at your own risk.
//
// If you find any problems with this file, please contact
// support@vendor.example
//------------------------------------------------------------
COMPAT_VERSION := 1;
DESCRIPTION := """";

CONNECTION LIST
  CONNECT 1 TO 2;
END;
");
    }

    /// <summary>
    /// Order matters: the file goes into the flat list, then into its category, which sets its
    /// CategoryId, and only then is the category indexed by id. A category that receives several
    /// files is written to the index again under the same key with the same object.
    /// </summary>
    private void AddFile(string filename, string name, string description, Version version, FileType type, string categoryPath,
      string checksum, string content)
    {
      // The text content is stored as UTF-8 bytes.
      var fileToAdd = new MandatoryLibraryFile(filename, name, description, version, type, Encoding.UTF8.GetBytes(content), checksum);
      m_files.Add(fileToAdd);
      var categoryToAdd = m_root.GetDescendant(categoryPath);
      categoryToAdd.AddFile(fileToAdd);
      m_allCategories[categoryToAdd.Id] = categoryToAdd;
    }
  }

  /// <summary>
  /// Library file whose contents and checksum are fixed in memory at construction. It has no part
  /// numbers and no include files.
  /// </summary>
  public class MandatoryLibraryFile : LibraryFile
  {
    public override byte[] Contents { get; }

    public override IEnumerable<string> PartNumbers => Enumerable.Empty<string>();

    public override IEnumerable<LibraryFile> IncludeFilesInSameLibrary => Enumerable.Empty<LibraryFile>();

    public override string CheckSum { get; }

    /// <summary>
    /// The history is a single entry built from the file's Version, so every built-in file shows
    /// exactly one change.
    /// </summary>
    public override IEnumerable<ChangeLogEntry> History => IEnumerableExtensions.Singleton<ChangeLogEntry>(new ChangeLogEntry(Version, "Mandatory library file"));

    public MandatoryLibraryFile(string filename, string name, string description, Version version, FileType type, byte[] contents, string checksum) :
      base(filename, name, description, ((CompatVersion)XJEaseCompatVersion.Base).Version, type, 0, version, LibraryIds.Melmelia)
    {
      Contents = contents;
      CheckSum = checksum;
    }
  }

}
