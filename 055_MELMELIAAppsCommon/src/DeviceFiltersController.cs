using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.DI;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// Class responsible for the platform-specific device filters - business logic.
  /// </summary>
  [Lifetime(Lifetime.Singleton, LifetimeScope.GlobalScope),
   SettingsFolderId(FolderId.AppsCommon)]
  public class DeviceFiltersController : FiltersController<DeviceCategory>,
    IDeviceFiltersController
  {
    private readonly IQueryDeviceController m_queryDeviceController;
    private readonly Lazy<IDeviceSelectorQueryService> m_deviceSelectorQueryService;
    protected DeviceFiltersCollection m_filters;

    public DeviceFiltersController(IQueryDeviceController queryDeviceCtrl,
      Lazy<IDeviceSelectorQueryService> deviceSelectorQueryService,
      ISettingsStoreFolder settingsFolder)
      : base(settingsFolder)
    {
      m_queryDeviceController = queryDeviceCtrl;
      m_deviceSelectorQueryService = deviceSelectorQueryService;
      // Filters is assigned through its setter so that the project-specific categories are built
      // from the query controller as soon as the controller is created.
      Filters = m_allFilters.Devices;
    }

    /// <summary>
    /// Get the device categories stored in the device filter - built-in and project categories
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Category<DeviceDescriptor>> GetDeviceCategories()
    {
      // Built-in categories come first, then project categories, so callers see the built-in ones
      // before any project ones.
      IEnumerable<DeviceCategory> categories = m_filters.BuiltInCategories.Concat(m_filters.DeviceCategories);
      // OfType drops any category that is not a Category of DeviceDescriptor instead of throwing.
      IEnumerable<Category<DeviceDescriptor>> deviceCategories = categories.OfType<Category<DeviceDescriptor>>();
      return deviceCategories;
    }

    /// <summary>
    /// Gets the system resistor category.  This has a particular importance as the
    /// resistor pack file categories are built off this.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<DeviceCategory> GetResistorCategories()
    {
      // The indexer throws KeyNotFoundException if the collection has no Resistor entry, so that
      // built-in filter must always be present.
      return m_filters.BuiltInFilters[BuiltInFilterType.Resistor].Categories;
    }

    public IEnumerable<DeviceCategory> GetDeviceCategoriesWithFiles()
    {
      // Only built-in categories are searched here; project categories are never returned, even if
      // they have device file paths.
      return m_filters.BuiltInFilters
                   .SelectMany((bf) => bf.Value.Categories)
                   .Where((dc) => dc.PossibleDeviceFilePaths.Any());
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// Check if a device matches a built in filter type
    /// </summary>
    /// <param name="device">Device to check</param>
    /// <param name="filterType">Built in filter type to check</param>
    /// <returns></returns>
    public bool MatchesBuiltInFilter(DeviceDescriptor device, BuiltInFilterType filterType)
    {
      // The selector query service is lazy, so it is first created on the first call that has to
      // test a category.
      return m_filters.BuiltInFilters[filterType].Categories.Any((c) => c.ElementInCategory(m_deviceSelectorQueryService.Value,device));
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// Get regex for built in filter
    /// </summary>
    /// <param name="filterType">Type of filter</param>
    /// <returns>Filter regex</returns>
    public string GetBuiltInFilterRegex(BuiltInFilterType filterType)
    {
      return m_filters.BuiltInFilters[filterType].RegExp;
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// Update the file set for the resistor pack filter.
    /// </summary>
    /// <param name="fileNames">Resistor pack file names</param>
    public void SetResistorPackFiles(IEnumerable<string> fileNames)
    {
      // Resistor pack categories are rebuilt from the given file names; an empty sequence leaves
      // the resistor pack filter with no file-based categories.
      m_filters.SetResistorPackBuiltInCategories(m_queryDeviceController, fileNames);
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// Check if the BOM data components match the unfitted filter
    /// </summary>
    /// <param name="deviceReference">Device reference</param>
    /// <param name="data">BOM data for device</param>
    /// <param name="methods">The suggest methods to use</param>
    /// <returns>true if there is a match</returns>
    public bool DoesBomDataMatchUnfittedDevice(string deviceReference, 
      IEnumerable<BomFieldData> data, SuggestUnfittedMethod methods)
    {
      //Check for the deviceReference match first
      string regex = m_filters.BuiltInFilters[BuiltInFilterType.Unfitted].RegExp;
      // An empty or null reference regex means every reference passes through to the BOM checks.
      if (string.IsNullOrEmpty(regex) == false)
      {
        // Matching ignores case, and whitespace in the pattern is ignored, so spaces in a filter
        // must be escaped to count.
        if (Regex.IsMatch(deviceReference, regex, RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase) ==
          false)
        {
          //If no match - don't consider for the unfitted filter
          return false;
        }
      }

      //Consider the BOM data
      Dictionary<BomField, BomFieldRegex> bomRegexFilters = m_filters.BuiltInFilters[BuiltInFilterType.Unfitted].BomRegexFilters;
      // With no BOM regex filters, a reference that passed the regex is always suggested as
      // unfitted, whatever the methods flags are.
      if(bomRegexFilters.Count == 0)
      {
        return true;
      }

      //if methods & AnyAttribute, then return a match if any of the attribute match
      if ((methods & SuggestUnfittedMethod.AnyAttribute) != SuggestUnfittedMethod.None)
      {
        // The fitted-status field is skipped here so that it can only affect the result through
        // the Attribute branch below.
        foreach (var filter in bomRegexFilters)
        {
          if(filter.Key.Equals(BomField.Unfitted))
          { 
            //Don't consider 'fitted status' in 'attribute any'. We want 'fitted status' to veto
            //attribute any.
            continue;
          }

          // BomFieldData is a value type here, so when nothing matches, FirstOrDefault gives a
          // default whose Value is null and the check below skips it.
          BomFieldData matchingData = data.FirstOrDefault((d) => d.Field.Equals(filter.Key));
          if (matchingData.Value is object)
          {
            if (filter.Value.IsMatch(matchingData.Value))
            {
              return true;
            }
          }
        }
      }

      //If method & Attribute, return a match if there is a specific BOM attribute match
      if ((methods & SuggestUnfittedMethod.Attribute) != SuggestUnfittedMethod.None)
      {
        // When both flags are set and no other attribute matched, the result depends only on the
        // fitted-status field.
        if (bomRegexFilters.TryGetValue(BomField.Unfitted, out BomFieldRegex bomRegex))
        {
          BomFieldData matchingData = data.FirstOrDefault((d) => d.Field.Equals(BomField.Unfitted));
          if (matchingData.Value is object)
          {
            return bomRegex.IsMatch(matchingData.Value);
          }
        }
      }

      // A device is not suggested when neither method gives a match, including when methods is
      // None.
      return false;
    }

    //------------------------------------------------------------------------------

    public BomDeviceFilters GetRegexFiltersForBom(SuggestUnfittedMethod methods)
    {
      // The unfitted callback captures methods, so later calls keep using the flags that applied
      // when the filters were built.
      BomDeviceFilters bomDeviceFilters = new BomDeviceFilters(
        GetBuiltInFilterRegex(BuiltInFilterType.Resistor),
        GetBuiltInFilterRegex(BuiltInFilterType.Capacitor),
        GetBuiltInFilterRegex(BuiltInFilterType.ResistorPacks),
        (deviceReference, data) =>
        {
          return DoesBomDataMatchUnfittedDevice(deviceReference, data,
            methods);
        });
      return bomDeviceFilters;
    }

    /// <summary>
    /// Return if the device either matches the low value resistor and resistors filter,
    /// or connectors and ferrites filter.
    /// Used to identify devices which should support focus drill down.
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    public bool IsDeviceLowValueResistorOrConnector(DeviceDescriptor device)
    {
        // The low-value check comes first, so a resistor only counts when both the query
        // controller and the Resistor filter agree.
        if (m_queryDeviceController.IsDeviceLowValueResistor(device))
        {
            if (MatchesBuiltInFilter(device, BuiltInFilterType.Resistor))
            {
                return true;
            }
        }

        // Ferrites, fuses and inductors count whatever their value.
        if (MatchesBuiltInFilter(device, BuiltInFilterType.Ferrite))
        {
            return true;
        }

        if(MatchesBuiltInFilter(device, BuiltInFilterType.Fuse))
        {
            return true;
        }

        if(MatchesBuiltInFilter(device, BuiltInFilterType.Inductor))
        {
            return true;
        }

        return false;
  }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Update the filter.
    /// </summary>
    /// <param name="newDeviceFilters">Devices filters to use as the new device filters</param>
    public override void UpdateFilters(IFiltersCollection<DeviceCategory> newDeviceFilters)
    {
      // When the new filters are deep-equal to the current ones, nothing is rebuilt and the
      // editable copy is kept.
      if (m_filters.DeepEquals(newDeviceFilters as DeviceFiltersCollection))
        return;

      // Validation runs before the clone, so a failing set of filters leaves the current filters
      // untouched.
      ValidateFilters(newDeviceFilters);

      //Create a clone of all filters
      FiltersCollection newFilters = m_allFilters.Clone() as FiltersCollection;
      newFilters.Devices = newDeviceFilters as DeviceFiltersCollection;

      //Update the combined filters with the new filters for instances
      UpdateCombinedFilters(newFilters);

      // Make sure we are no longer using editable filters
      ClearCurrentEditableCopy();

      // Update the filters we are using
      UpdateFiltersCollections();
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Load new filter contents
    /// </summary>
    public override void Reload()
    {
      base.Reload();
      UpdateFiltersCollections();
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Update the filters to use.
    /// </summary>
    public override void UpdateFiltersCollections()
    {
      // Reassigning through the setter also refreshes the project-specific categories from the
      // current project view.
      Filters = m_allFilters.Devices;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the current device filters
    /// </summary>
    public override IFiltersCollection<DeviceCategory> Filters
    {
      get
      {
        return m_filters;
      }
      set
      {
        // A value that is not a DeviceFiltersCollection becomes null here, and the next line then
        // throws NullReferenceException.
        m_filters = value as DeviceFiltersCollection;

        //Make sure the filters are updated with the latest project view
        m_filters.SetProjectSpecificCategories(m_queryDeviceController);
      }
    }

  }
}
