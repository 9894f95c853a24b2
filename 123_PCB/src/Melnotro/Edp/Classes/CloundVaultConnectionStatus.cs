/*
 * Names the states a connection to a cloud vault can be in: one connected state, plus states for a
 * missing portal, login, session or vault, a disabled vault and an unavailable portal.
 */
using Melnotro.Dxp.Classes;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.Classes
{
	public enum CloundVaultConnectionStatus
	{
		PortalNotAdded,
		NotLoggedIn,
		SessionNotFound,
		VaultNotFound,
		VaultDisabled,
		Connected,
		PortalUnavailable
	}
}
