namespace Melnotro.ImpedanceCalculator.SimbeorSDK
{
	#region SDK Constants
	#endregion

	#region SDK Structures
	#endregion
}
