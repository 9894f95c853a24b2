/*
 * Decides whether a device should be suggested as unfitted and gives a readable reason, using the
 * BOM controller and the device-filter controller. SuggestUnfittedMethod flags, either passed in
 * or looked up per board, choose which checks apply. The missing-from-BOM check runs first and a
 * positive result returns at once. Otherwise the answer comes from the BOM details' NotFitted flag
 * or from matching BOM field data against the unfitted filter. The variant overload works on
 * variant BOM data and parameters supplied by the caller.
 */
using System.Linq;
using System.Collections.Generic;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.Controls.ClassMapAttributes.LibrariesInfrastructure;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
	[Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.Project)]
	public class UnfittedDeviceSuggester : IUnfittedDeviceSuggester
	{
		private readonly IBomController m_bomController;
		private readonly IDeviceFiltersController m_filtersController;
		private readonly ISuggestUnfittedMethodsHandler m_suggestUnfittedMethodsProvider;

		public UnfittedDeviceSuggester(IBomController bomController, IDeviceFiltersController filtersController,
			ISuggestUnfittedMethodsHandler unfittedMethodsProvider)
		{
			m_bomController = bomController;
			m_filtersController = filtersController;
			m_suggestUnfittedMethodsProvider = unfittedMethodsProvider;
		}

		/// <summary>
		/// The board's methods drive only the missing-device check. After that, the answer is
		/// BomDetails.NotFitted rather than a filter match.
		/// </summary>
		public bool IsSuggestedAsUnfitted(DeviceDescriptor device)
		{
			BomDetails bomDetails = m_bomController.GetBomDetails(device);

			SuggestUnfittedMethod methodsToUse = m_suggestUnfittedMethodsProvider.GetForBoard(device.BoardName);
			if (CheckMissingFromBom(device, methodsToUse))
			{
				return true;
			}

			return bomDetails.NotFitted;
		}

		public bool IsSuggestedAsUnfitted(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse)
		{
			if (CheckMissingFromBom(device, methodsToUse))
			{
				return true;
			}
			
			IEnumerable<BomFieldData> deviceFieldData = m_bomController.GetDeviceBomData(device);

			return m_filtersController.DoesBomDataMatchUnfittedDevice(device.Reference, deviceFieldData, methodsToUse);
		}

		public bool IsSuggestedAsUnfittedInVariantBom(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse, BomParameters variantBomParameters,
			IEnumerable<BomFieldData> variantBomData, BomDetails bomDetails)
		{
			if (CheckMissingFromVariantBom(device, methodsToUse, variantBomData, variantBomParameters, bomDetails))
			{
				return true;
			}
		
			return m_filtersController.DoesBomDataMatchUnfittedDevice(device.Reference, variantBomData, methodsToUse);
		}

		/// <summary>
		/// When the methods select no BOM sources, the device is never treated as missing and the
		/// BOM controller is not called.
		/// </summary>
		private bool CheckMissingFromBom(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse)
		{
			BomSourceType[] sourcesToCheckForMissingDevices = methodsToUse.GetSourcesToCheckForMissingDevices();
			if (sourcesToCheckForMissingDevices.Length == 0)
			{
				return false;
			}
			
			return m_bomController.DeviceMissingFromBom(device, sourcesToCheckForMissingDevices);
		}
		
		private bool CheckMissingFromVariantBom(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse, IEnumerable<BomFieldData> deviceFieldData, BomParameters bomParameters, BomDetails bomDetails)
		{
			BomSourceType[] sourcesToCheckForMissingDevices = methodsToUse.GetSourcesToCheckForMissingDevices();
			if (sourcesToCheckForMissingDevices.Length == 0)
			{
				return false;
			}
			
			return m_bomController.VariantDeviceMissingFromBom(device, bomParameters, deviceFieldData, bomDetails, sourcesToCheckForMissingDevices);
		}

		public string ReasonForUnfittedSuggestion(DeviceDescriptor device)
		{
			SuggestUnfittedMethod methodsToUse = m_suggestUnfittedMethodsProvider.GetForBoard(device.BoardName);
			if (CheckMissingFromBom(device, methodsToUse))
			{
				return "Device missing from BOM";
			}

			// The as-cast expects the editable copy to be a DeviceFiltersCollection, from which
			// the built-in Unfitted filter is taken.
			DeviceFiltersCollection filters = m_filtersController.GetEditableCopy() as DeviceFiltersCollection;

			BuiltInFilter filter = filters.BuiltInFilters[BuiltInFilterType.Unfitted];

			// Each regex is tested against the device's value for the BomField that keys it, and
			// the matching fields are kept in filter order.
			var matchingFilters = filter.BomRegexFilters.Where(kvp =>
				kvp.Value.IsMatch(m_bomController.GetDeviceBomFieldData(device, kvp.Key)))
				.Select(kvp => kvp.Key)
				.ToList();

			// A match on the Unfitted field only counts when UnfittedOptions is enabled. Matches
			// on all other fields only count when ReferenceMatchingPatterns is enabled.
			if (!methodsToUse.HasMethod(SuggestUnfittedMethod.UnfittedOptions))
			{
				matchingFilters.Remove(BomField.Unfitted);
			}

			if (!methodsToUse.HasMethod(SuggestUnfittedMethod.ReferenceMatchingPatterns))
			{
				matchingFilters.RemoveAll(f => !f.Equals(BomField.Unfitted));
			}

			// When no field match survives, the reason falls back to the reference-pattern text.
			if (matchingFilters.Count == 0)
			{
				return "Device reference matches reference pattern";
			}

			if (matchingFilters.Count == 1)
			{
				return $"Device matches {matchingFilters[0]} BOM pattern";
			}

			// For example, three surviving matches give "Device matches X (+2 other) BOM
			// patterns", where X is the first match.
			return $"Device matches {matchingFilters[0]} (+{matchingFilters.Count - 1} other) BOM patterns";
		}
	}
}
