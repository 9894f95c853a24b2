/*
 * Builds regex searches from the alternate names of logic device types and matches a device's BOM
 * data against them. The constructor compiles every search once into two multi-value dictionaries
 * keyed by type, and the public methods only read them afterwards. The full-text searches match
 * the BOM values, descriptions and part number, plus the company translations of those strings.
 * They either yield the matching types or return the first matching string. The prefix searches
 * let a typed string be tested against any leading part of a type's alternate names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using MELMELIA.AppsCommon;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	public class CompiledLogicSearchesCollection
	{
		public CompiledLogicSearchesCollection(IEnumerable<LogicDeviceType> definitions)
		{
			CompileSearches(definitions);
		}

		/// <summary>
		/// This is an iterator, so nothing runs until enumeration starts, and the translation error
		/// is thrown on the first MoveNext. Types are yielded in dictionary order, each at most
		/// once.
		/// </summary>
		public IEnumerable<LogicDeviceType> GetMatchesFromBomData(DeviceDescriptor device, IBomController bomController, ICompanyPartNumbersController companyPartNumbersController)
		{
			IEnumerable<string> bomStrings = bomController.GetDeviceBomValues(device)
													.Concat(bomController.GetDeviceBomDescriptions(device))
													.Concat(new[] { bomController.GetDeviceBomPartNumber(device) });

			// Translated strings come before the original ones, so a translation is tested first
			// for each regex.
			IEnumerable<string> withTranslatedBomStrings = companyPartNumbersController.TranslatePartNumbers(bomStrings, out Error error).Concat(bomStrings);
			if (error != null)
			{
				throw new CompanyPartNumbersException(error.BareMessage);
			}

			// Full value and description match.
			foreach (IGrouping<LogicDeviceType, Regex> searchSet in m_fullTextSearches)
			{
				// Once one regex of a type matches, both inner loops stop and the search moves on
				// to the next type.
				bool stopBecauseFound = false;
				foreach (Regex search in searchSet)
				{
					foreach (string bomString in withTranslatedBomStrings)
					{
						if (search.IsMatch(bomString))
						{
							yield return searchSet.Key;

							stopBecauseFound = true;
							break;
						}
					}

					if (stopBecauseFound)
					{
						break;
					}
				}
			}
		}

		public string GetSuitableBomData(DeviceDescriptor device, IBomController bomController, ICompanyPartNumbersController companyPartNumbersController)
		{
			IEnumerable<string> bomStrings = bomController.GetDeviceBomValues(device)
															.Concat(bomController.GetDeviceBomDescriptions(device))
															.Concat(new[] { bomController.GetDeviceBomPartNumber(device) });


			// Unlike the iterator above, any translation error is thrown as soon as this method is
			// called.
			List<string> withTranslatedBomStrings = companyPartNumbersController.TranslatePartNumbers(bomStrings, out Error error).Concat(bomStrings).ToList();
			if (error != null)
			{
				throw new CompanyPartNumbersException(error.BareMessage);
			}

			// The nesting order is type, then regex, then BOM string, and the first pair in that
			// order decides the result.
			IEnumerable<string> matchedNames = from searchSet in m_fullTextSearches
											   from regex in searchSet
											   from bomString in withTranslatedBomStrings
											   where regex.IsMatch(bomString)
											   select bomString;

			// An empty string means no full-text search matched.
			return matchedNames.Any() ? matchedNames.First() : "";
		}

		public bool MatchLogicAlternateNames(LogicDeviceType device, string test)
		{
			// The type's searches include every prefix pattern and the unanchored full pattern for
			// each alternate name.
			return m_subPartSearches[device].Any(s => s.IsMatch(test));
		}

		private void CompileSearches(IEnumerable<LogicDeviceType> definitions)
		{
			foreach (LogicDeviceType logicDefinition in definitions)
			{
				// A type without alternate names gets no searches, so it can never be matched.
				if (logicDefinition.AlternateNames != null)
				{
					foreach (string altName in logicDefinition.AlternateNames)
					{
						// Substring matches.
						for (int i = 0; i < altName.Length; i++)
						{
							string substring = altName.Substring(0, i + 1);
							// For the alternate name "AB", this yields patterns for "A" and "AB".
							// Each is anchored at both ends and may be preceded by any letters,
							// matched case-insensitively.
							string subPattern = "^[a-z]*?" + RegexPatternHelper.CompilePattern(substring) + "$";
							m_subPartSearches.Add(logicDefinition, new Regex(subPattern, RegexOptions.IgnoreCase));
						}

						// Full value and description matches.
						string pattern = "^[a-z]*?" + RegexPatternHelper.CompilePattern(altName);
						var exactRegex = new Regex(pattern, RegexOptions.IgnoreCase);
						m_subPartSearches.Add(logicDefinition, exactRegex);
						// The same Regex instance is shared by both dictionaries.
						m_fullTextSearches.Add(logicDefinition, exactRegex);
					}
				}
			}
		}

		private readonly MultiValueDictionary<LogicDeviceType, Regex> m_subPartSearches = new MultiValueDictionary<LogicDeviceType, Regex>();
		private readonly MultiValueDictionary<LogicDeviceType, Regex> m_fullTextSearches = new MultiValueDictionary<LogicDeviceType, Regex>();
	}
}
