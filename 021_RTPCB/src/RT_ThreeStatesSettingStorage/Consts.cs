/*
 * Holds a fixed lookup giving the display text for each of the three listed three-state setting
 * values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RT_ThreeStatesSettingStorage
{
	public class Consts
	{
		/// <summary>
		/// The read-only wrapper stops callers from adding, removing or replacing entries after
		/// static initialization.
		/// </summary>
		public static readonly IReadOnlyDictionary<TThreeStatesSetting, string> cThreeStatesSettingStrings = new ReadOnlyDictionary<TThreeStatesSetting, string>(new Dictionary<TThreeStatesSetting, string>() {
			{ TThreeStatesSetting.eCustom, "Custom" },
			{ TThreeStatesSetting.eAll_On, "All - On" },
			{ TThreeStatesSetting.eAll_Off, "All - Off" }
		});
	}
}
