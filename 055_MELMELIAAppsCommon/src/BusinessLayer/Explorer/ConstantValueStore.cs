/*
 * Answers constant-value questions about pins by passing them to the pin query controller together
 * with this store, so the controller can call back through GetProviders. GetProviders gathers the
 * enabled constant providers on a pin's net once per supernet, then filters them for that pin.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	public class ConstantValueStore : IConstantProviderStore
	{
		private readonly IQueryPinController m_queryPin;
		private readonly MultiValueDictionary<NCNetBase, ConstantProviderBase> m_constProviderStore = new MultiValueDictionary<NCNetBase, ConstantProviderBase>();

		public ConstantValueStore(IQueryPinController queryPin)
		{
			m_queryPin = queryPin;
		}

		public string GetConstantValueDescription(PinDescriptor desc)
		{
			return m_queryPin.GetConstantValueDescription(desc, this);
		}

		public DriveValue GetConstantValue(PinDescriptor desc)
		{
			return m_queryPin.GetConstantValue(desc, this);
		}

		public bool ConflictingConstantValues(PinDescriptor desc)
		{
			return m_queryPin.ConflictingConstantValues(desc, this);
		}

		public IEnumerable<ConstantProviderBase> GetProviders(NCPin pin)
		{
			// The cache is keyed by supernet, so pins whose nets share one supernet also share one
			// cache entry.
			NCNetBase key = ((NCNetBase) pin.Net).SuperNet;

			if (!m_constProviderStore.Contains(key))
			{
				m_constProviderStore.Add(key,
					((NCNetBase) pin.Net).ConstantProviders.Where(cp => !cp.ConstantProviderIsDisabled));
			}

			// Returns only the providers that drive this exact pin, and an empty sequence when
			// none do.
			return m_constProviderStore[key].Where(cp => cp.ConstantPin == pin);
		}
	}
}
