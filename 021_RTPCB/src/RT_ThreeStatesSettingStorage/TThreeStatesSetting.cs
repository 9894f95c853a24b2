namespace RT_ThreeStatesSettingStorage
{
	/// <summary>
	/// The enum is one byte with values 0 to 2 in declaration order. The native side reads the raw
	/// byte, so the order is part of the contract.
	/// </summary>
	public enum TThreeStatesSetting : byte
	{
		/// <summary>
		/// Because this member is 0, default(TThreeStatesSetting) is user-defined, not all-on or
		/// all-off.
		/// </summary>
		tssUserDefined,
		tssAllOn,
		tssAllOff,
		// Names the callers use for these members.
		eAll_Off = tssAllOff,
		eAll_On = tssAllOn,
		eCustom = 3,
	}
}
