/*
 * Byte-coded annotation scopes; eAllComponents is 0 and eFreePads 4.
 */
namespace RT_PCB
{
	public enum TAnnotateScope : byte
	{
		eAllComponents,
		eTopOnly,
		eBottomOnly,
		eSelectedComponents,
		eFreePads
	}
}
