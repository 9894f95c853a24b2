/*
 * Starts the object-type codes at 1, and each later member adds one, so COMPONENT is 13 and the
 * last member, NCPINCTG, is 21. No member is 0, so a default-initialized value matches no name.
 */
namespace Lordalia.LE
{
	public enum _ZDG_ESCH_OBJECT_TYPE
	{
		ZDG_TYPE_N_PROPERTY = 1,
		ZDG_TYPE_N_ENET,
		ZDG_TYPE_N_NET,
		ZDG_TYPE_N_NET_PINPAIR,
		ZDG_TYPE_N_CATEGORY,
		ZDG_TYPE_N_NETGROUP,
		ZDG_TYPE_N_DIFFPAIR,
		ZDG_TYPE_N_DIFF_NETPAIR,
		ZDG_TYPE_N_DIFF_PINPAIR,
		ZDG_TYPE_N_SKEWGROUP,
		ZDG_TYPE_N_ENET_PINPAIR,
		ZDG_TYPE_N_DPAR_PINPAIR,
		ZDG_TYPE_N_COMPONENT,
		ZDG_TYPE_N_CPIN,
		ZDG_TYPE_N_NETCLASS,
		ZDG_TYPE_N_ENETCLASS,
		ZDG_TYPE_N_DPARCLASS,
		ZDG_TYPE_N_CLRCCLASS,
		ZDG_TYPE_N_NCPIN,
		ZDG_TYPE_N_CLRCCLASSCTG,
		ZDG_TYPE_N_NCPINCTG
	}
}
