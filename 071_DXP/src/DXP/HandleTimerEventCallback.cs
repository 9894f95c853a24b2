/*
 * Callback signature that receives only an unsigned 32-bit identifier and returns nothing.
 */
namespace DXP
{
	public delegate void HandleTimerEventCallback(uint argID);
}
