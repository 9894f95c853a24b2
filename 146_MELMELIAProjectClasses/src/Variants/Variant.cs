/*
 * Variant holds one named set of variations, split between project-level variations kept in a list
 * and per-board data keyed by board name, plus an ordered list of selected profile names.
 * AddVariation and RemoveVariation route each variation by its BoardName: a variation with a board
 * name goes to that board's BoardVariantData, and one without goes to the project list after a
 * conflict check. AllVariations yields the project-level variations first and then each board's
 * variations. Equality compares the name case-insensitively, and compares profiles and project
 * variations in order and board data by key. Clone rebuilds the variant through a nested cloner
 * that must add board data before it re-adds variations.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Properties;

namespace MELMELIA.ProjectClasses.Variants
{
  public class Variant : IEquatable<Variant>, IPreambleItem
  {
    /// <summary>
    /// Gets an identifier for the root variant
    /// </summary>
    public static string RootVariantName => Resources.Variants_RootProject;

    /// <summary>
    /// Gets the name of this variant. Variations belonging to this variant will only be active when the selected variant matches the name.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Gets the current profile names.
    /// </summary>
    public IReadOnlyList<string> Profiles => m_profiles.AsReadOnly();

    /// <summary>
    /// Gets all the variations used by this variant.
    /// </summary>
    public IEnumerable<Variation> AllVariations => GetAllVariations();

    /// <summary>
    /// Gets all the interboard connection variations in this variant.
    /// </summary>
    public IEnumerable<ConnectionVariation> InterboardConnectionVariations => m_projectVariations.OfType<ConnectionVariation>();

    /// <summary>
    /// Live read-only view of the board dictionary, keyed by the board names given to AddBoardData.
    /// </summary>
    public IReadOnlyDictionary<string, BoardVariantData> BoardData => m_boardVariants;

    public FileLocation Location { get; set; }

    /// <summary>
    /// Uses the default string comparer, so board-name keys are case-sensitive even though variant
    /// names are compared case-insensitively.
    /// </summary>
    private readonly Dictionary<string, BoardVariantData> m_boardVariants = new Dictionary<string, BoardVariantData>();
    /// <summary>
    /// Holds only variations with a null or empty BoardName, and AddVariation keeps out any that
    /// conflict with one already here.
    /// </summary>
    private readonly List<Variation> m_projectVariations = new List<Variation>();
    /// <summary>
    /// Ordered and free of duplicates when filled through SelectProfile; Equals depends on this
    /// order.
    /// </summary>
    private readonly List<string> m_profiles = new List<string>();

    public Variant([NotNull] string name)
    {
      Name = name;
    }

    /// <summary>
    /// Renames this variant.
    /// </summary>
    public void Rename(string newName)
    {
      // Keeps each board's own VariantName matching this variant's name, which is the rule
      // AddBoardData enforces.
      BoardData.Values.ForEach(b => b.VariantName = newName);
      Name = newName;
    }

    /// <summary>
    /// Adds new Board Data
    /// </summary>
    /// <param name="boardName">Name of the board this belongs to</param>
    /// <param name="board">Data for the board</param>
    public void AddBoardData(string boardName, BoardVariantData board)
    {
      // The match ignores case, so board data for "proto" can be added to a variant named "Proto".
      if (!string.Equals(board.VariantName, Name, StringComparison.InvariantCultureIgnoreCase))
      {
        throw new InvalidOperationException($"Cannot add board variations for variant '{board.VariantName}' to variant '{Name}'. Variant names must match.");
      }
      // The board is told its name before it is stored; Dictionary.Add throws if data for that
      // board name already exists.
      board.SetBoardName(boardName);
      m_boardVariants.Add(boardName, board);
    }

    /// <summary>
    /// Removes board data for a given board
    /// </summary>
    public void RemoveBoardData(string boardName)
    {
      // Does nothing for an unknown board name; any variations held in that board's data are
      // dropped with it.
      m_boardVariants.Remove(boardName);
    }

    /// <summary>
    /// Adds a variation for this variant.
    /// </summary>
    /// <param name="variation">Variation to add.</param>
    /// <returns>True if the variation was added; false if the variation already exists in a compatible fashion.</returns>
    public bool AddVariation(Variation variation)
    {
      if (!string.IsNullOrEmpty(variation.BoardName))
      {
        // A board-specific variation whose board has no data here is not stored anywhere and the
        // result is false; otherwise the board data decides.
        return m_boardVariants.TryGetValue(variation.BoardName, out var board) && board.AddVariation(variation);
      }
      // Rejects the variation and returns false, without throwing, when any existing project-level
      // variation conflicts with it.
      if (m_projectVariations.Any(v => v.ConflictsWith(variation)))
      {
        return false;
      }
      m_projectVariations.Add(variation);
      return true;
    }

    /// <summary>
    /// Removes a variation from this variant.
    /// </summary>
    /// <param name="variation">Variation to remove</param>
    /// <returns>True if the variation was removed; false if the variation did not exist</returns>
    public bool RemoveVariation(Variation variation)
    {
      if (!string.IsNullOrEmpty(variation.BoardName))
      {
        return m_boardVariants.TryGetValue(variation.BoardName, out var board) && board.RemoveVariation(variation);
      }
      // List.Remove uses Variation.Equals, which is DeepEquals, so an equal but separate instance
      // is also removed.
      return m_projectVariations.Remove(variation);
    }

    /// <summary>
    /// Adding a profile that is already selected is a no-op; the check uses case-sensitive string
    /// equality.
    /// </summary>
    public void SelectProfile(string profile)
    {
      if (!m_profiles.Contains(profile))
      {
        m_profiles.Add(profile);
      }
    }

    /// <summary>
    /// Removes the first matching name; an unselected profile is ignored.
    /// </summary>
    public void DeselectProfile(string profile)
    {
      m_profiles.Remove(profile);
    }

    public IEnumerable<Variation> GetVariationsForBoard(string board)
    {
      // Throws for a board without data here instead of returning an empty sequence.
      return m_boardVariants.TryGetValue(board, out var data) ? data.Variations : throw new ArgumentException($"Board '{board}' not listed in variant.");
    }

    public void RenameBoard(string oldBoardName, string newBoardName)
    {
      m_boardVariants.TryGetValue(oldBoardName, out var data);
      // Renaming a board that has no data here leaves the connection variations untouched as well.
      if (data == null)
      {
        return;
      }

      // The data is renamed first and then moved to the new key; Dictionary.Add throws if the new
      // name is already a key.
      data.RenameBoard(oldBoardName, newBoardName);
      m_boardVariants.Remove(oldBoardName);
      m_boardVariants.Add(newBoardName, data);

      // Interboard connections name boards directly, so each project-level connection variation is
      // updated to the new name too.
      foreach (var connectionVariation in InterboardConnectionVariations)
      {
        connectionVariation.Connection.RenameBoard(oldBoardName, newBoardName);
      }
    }

    #region Overrides

    public override bool Equals(object obj)
    {
      return Equals(obj as Variant);
    }

    public bool Equals(Variant other)
    {
      if (other == null)
      {
        return false;
      }
      // Names match without regard to case, but profiles are compared case-sensitively and in
      // order.
      if (!string.Equals(Name, other.Name, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }
      if (!Profiles.SequenceEqual(other.Profiles))
      {
        return false;
      }
      // Project variations must appear in the same order, and each pair is compared with
      // DeepEquals.
      if (!m_projectVariations.SequenceEqual(other.m_projectVariations))
      {
        return false;
      }
      // With the counts equal, finding every key of this variant in the other proves both have the
      // same set of board names.
      if (m_boardVariants.Count != other.m_boardVariants.Count)
      {
        return false;
      }

      foreach (var (key, value) in m_boardVariants)
      {
        if (!other.BoardData.TryGetValue(key, out var otherData))
        {
          return false;
        }
        if (value.Equals(otherData))
        {
          continue;
        }
        return false;
      }

      return true;
    }

    public override int GetHashCode()
    {
      var hashCode = new HashCode();
      // Hashes the name with the same case-insensitive rule that Equals uses, so names that differ
      // only by case give the same hash.
      hashCode.Add(Name, StringComparer.InvariantCultureIgnoreCase);
      foreach (var profile in Profiles)
      {
        hashCode.Add(profile);
      }
      // Variation.GetHashCode always returns 0, so these additions only make the hash depend on
      // how many project variations there are.
      foreach (var variation in m_projectVariations)
      {
        hashCode.Add(variation);
      }
      foreach (var boardVariant in m_boardVariants)
      {
        hashCode.Add(boardVariant);
      }
      return hashCode.ToHashCode();
    }

    public override string ToString()
    {
      return Name;
    }

    #endregion Overrides

    #region Cloning

    public Variant Clone()
    {
      // Builds a separate Variant through VariantCloner rather than sharing this instance's
      // collections.
      return VariantCloner.Clone(this);
    }

    private static class VariantCloner
    {
      public static Variant Clone(Variant variant)
      {
        var cloned = new Variant(variant.Name);
        // Profiles are selected in the original order so that the clone passes the order-sensitive
        // profile check in Equals.
        variant.Profiles.ForEach(p => cloned.SelectProfile(p));
        foreach (var (boardName, data) in variant.BoardData)
        {
          // Board data is added with copied BOM parameters and schematics before any variations,
          // so the board-specific variations added below find their board in AddVariation.
          cloned.AddBoardData(boardName, new BoardVariantData(data.VariantName, data.BomParameters.Clone(), CopySchematics(data)));
        }
        // AllVariations includes board variations, and AddVariation routes each clone back to its
        // board by BoardName; the result of AddVariation is not checked.
        foreach (var variation in variant.AllVariations)
        {
          var clonedVariation = Clone(variation);
          cloned.AddVariation(clonedVariation);
        }
        return cloned;
      }

      private static Variation Clone(Variation original)
      {
        // Cases are tried in order and the first match wins; a variation type not listed throws.
        return original switch
        {
          DeviceVariation v => CloneDeviceVariation(v),
          ConfigurationVariation v => CloneConfig(v),
          ConnectionVariation v => new ConnectionVariation(v.Connection.Clone() as IConnectionListItem),
          DisconnectPinVariation v => new DisconnectPinVariation(new DisconnectPin(v.Pin.Pin.Clone(), v.Pin.Enabled)),
          ConstantPinVariation v => new ConstantPinVariation(v.Pin.Clone()),
          FunctionallyTestedRemovedVariation v => new FunctionallyTestedRemovedVariation(v.Device.Clone()),
          _ => throw new InvalidOperationException($"Unknown variation type {original}")
        };
      }

      private static DeviceVariation CloneDeviceVariation(DeviceVariation device)
      {
        // The first matching device type wins, so a device type must come before any of its base
        // types in this list.
        return device.Device switch
        {
          UnfittedDevice ud => new DeviceVariation<UnfittedDevice>(ud.Clone(), ud.Board),
          IgnoredDevice id => new DeviceVariation<IgnoredDevice>(id.Clone(), id.Board),
          ExcludedDevice xd => new DeviceVariation<ExcludedDevice>(xd.Clone(), xd.Board),
          TestDevice td => CloneTestDeviceVariation(td),
          LogicDevice ld => new DeviceVariation<LogicDevice>(ld.Clone(), ld.Board),
          JtagDeviceBase jd => new DeviceVariation<JtagDeviceBase>(jd.Clone(), jd.Board),
          _ => throw new ArgumentException($"Unexpected device {device.Device.Reference} of type {device.Device.Type}"),
        };
      }

      private static DeviceVariation<TestDevice> CloneTestDeviceVariation(TestDevice oldDevice)
      {
        // TestDevice is rebuilt field by field, copying Board, NoWarn, Location and Note and
        // cloning each default driver.
        var newDevice = new TestDevice(oldDevice.Reference, oldDevice.Filename)
        {
          Board = oldDevice.Board,
          NoWarn = oldDevice.NoWarn,
          Location = oldDevice.Location,
          Note = oldDevice.Note
        };
        foreach (var driver in oldDevice.DefaultDrivers)
        {
          newDevice.AddDefaultDriver(driver.Clone());
        }
        return new DeviceVariation<TestDevice>(newDevice, oldDevice.Board);
      }

      private static List<SchematicFile> CopySchematics(BoardVariantData data) => data.SchematicFiles.ConvertAll(CloneSchematicFile);

      private static ConfigurationVariation CloneConfig(ConfigurationVariation config)
      {
        var ret = new ConfigurationVariation(config.Config.Clone());
        // The board name is set on the cloned configuration explicitly so that AddVariation routes
        // the clone to the same board as the original.
        ret.SetBoardName(config.BoardName);
        return ret;
      }

      private static SchematicFile CloneSchematicFile(SchematicFile original)
      {
        var clone = new SchematicFile(original.File.Clone());
        // Only the file is cloned; the page entries are added from the original's Pages.
        clone.AddPages(original.Pages);
        return clone;
      }
    }

    #endregion Cloning

    /// <summary>
    /// Lazy iterator: the project list comes first, then each board's variations in dictionary
    /// order, so changing these collections while enumerating will fail.
    /// </summary>
    private IEnumerable<Variation> GetAllVariations()
    {
      foreach (var projectVariation in m_projectVariations)
      {
        yield return projectVariation;
      }
      foreach (var (_, value) in m_boardVariants)
      {
        foreach (var boardVariation in value.Variations)
        {
          yield return boardVariation;
        }
      }
    }
  }
}
