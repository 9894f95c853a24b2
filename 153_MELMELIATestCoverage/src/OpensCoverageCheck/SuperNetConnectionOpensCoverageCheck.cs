/*
 * Decides whether opens across a connector on a super net are covered. For each connector pin it
 * collects the pins in the net section on that side, together with the cover providers that give
 * open or stuck cover there. On the first pass CheckPin computes a pin from scratch and stores its
 * providers in m_providersWithCover. Once m_pinsChecked is set, it rebuilds only the cover flags
 * from those stored providers and keeps the access and device flags. DetermineOpensCover accepts
 * coverage when one side can be read or written against open cover on the other side, or when
 * logic and test devices match with BothOpensCover. Subclasses adjust the source filter and the
 * cover rules through the virtual members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
	internal abstract class SuperNetConnectionOpensCoverageCheck : ConnectionOpensCoverageCheck
	{
		private readonly NCSuperNet m_superNet;
		/// <summary>
		/// Created only for XJEase-source checks on super nets with more than two member nets. It
		/// maps each connector pin to the member nets found on its side.
		/// </summary>
		protected MultiValueDictionary<NCPin, NCNetBase> m_memberNetsBySide;


		protected SuperNetConnectionOpensCoverageCheck(NCConnector connection, NCSuperNet superNet, IQueryJtagProfile queryProfile, string profile,
														 DirectAccessFinder directAccessFinder)
			: base(connection, queryProfile, profile, directAccessFinder)
		{
			m_superNet = superNet;
		}


		protected override bool DetermineOpensCover()
		{
			if(ReadOrWriteToOpen())
				return true;

			// Logic on one side with a test device on the other, or logic on both sides, counts
			// only together with BothOpensCover.
			if(FromPin.HasLogicDevice)
			{
				if(ToPin.HasTestDevice && BothOpensCover)
					return true;
			}
			if(ToPin.HasLogicDevice)
			{
				if(FromPin.HasTestDevice && BothOpensCover)
					return true;
			}
			if(ToPin.HasLogicDevice)
			{
				if(FromPin.HasLogicDevice && BothOpensCover)
					return true;
			}

			return false;
		}


		protected virtual bool ReadOrWriteToOpen()
		{
			// && binds before ||. For example, coverage holds when the From side can be read or
			// written and the To side has open cover.
			return FromPin.ReadOrWrite && ToPin.HasOpen || ToPin.ReadOrWrite && FromPin.HasOpen;
		}


		protected override ConnectionPinCoverageInfo CheckPin(NCPin pin)
		{
			if(m_pinsChecked)
				return RecalculateCoverage(pin);

			return CalculateFromScratch(pin);
		}


		private ConnectionPinCoverageInfo RecalculateCoverage(NCPin pin)
		{
			ConnectionPinCoverageInfo info = pin == m_connection.From ? FromPin : ToPin;
			// Relies on the providers stored by CalculateFromScratch, so the pin must have been
			// calculated from scratch before.
			var providers = m_providersWithCover[pin];

			bool hasOpen = false;
			bool hasStuckHigh = false;
			bool hasStuckLow = false;

			foreach(ITestCoverProvider provider in providers)
			{
				if(HasValidCover(provider, pin, NcTestCoverage.Open))
					hasOpen = true;
				if(HasValidCover(provider, pin, NcTestCoverage.StuckHigh))
					hasStuckHigh = true;
				if(HasValidCover(provider, pin, NcTestCoverage.StuckLow))
					hasStuckLow = true;
			}

			return new ConnectionPinCoverageInfo
			{
				HasLogicDevice = info.HasLogicDevice, HasTestDevice = info.HasTestDevice,
				Readable = info.Readable, Writeable = info.Writeable,
				HasOpen = hasOpen, HasStuckHigh = hasStuckHigh, HasStuckLow = hasStuckLow
			};
		}


		protected ConnectionPinCoverageInfo CalculateFromScratch(NCPin pin)
		{
			ConnectionPinCoverageInfo pinCoverageInfo = new ConnectionPinCoverageInfo();

			if(ConnectionFormsLoop)
			{
				// We can't check the net on the other side of the connection directly.
				return pinCoverageInfo;
			}

			PinList pins;
			bool FormsLoop;
			( pins, FormsLoop  ) = FindPinsOnSuperNetSection(m_superNet, (NCConnector)m_connection, pin);

			// Reaching the connector's other pin means both sides share one net region. The flag
			// is set so later calls return empty info straight away.
			if(FormsLoop)
			{
				ConnectionFormsLoop = true;
				return pinCoverageInfo;
			}

			List<ITestCoverProvider> providers = new List<ITestCoverProvider>();
			foreach(NCPin connectionPin in pins)
			{
				NCPin corePin = connectionPin.GetPinOrMcdCorePin();

				if(m_directAccessFinder.IsValidJtagInputPinOrExternalHWTestpoint(corePin, Profile))
					pinCoverageInfo.Readable = true;

				// Pins on constant nets never make the section writable.
				if(!corePin.Net.IsConstantNet && IsWritable(corePin))
					pinCoverageInfo.Writeable = true;

				providers.AddRange(GetProvidersWithOpenStuckHighAndLow(corePin));
				CheckForDeviceTypes(corePin, ref pinCoverageInfo);
			}

			// These cover the entire superNet section.
			pinCoverageInfo.HasOpen = providers.Any(p => HasValidCover(p, pin, NcTestCoverage.Open));
			pinCoverageInfo.HasStuckHigh = providers.Any(p => HasValidCover(p, pin, NcTestCoverage.StuckHigh));
			pinCoverageInfo.HasStuckLow = providers.Any(p => HasValidCover(p, pin, NcTestCoverage.StuckLow));

			// Stored for RecalculateCoverage and for the subclass checks that compare the two
			// sides.
			m_providersWithCover.Add(pin, providers);

			return pinCoverageInfo;
		}


		protected virtual bool HasValidCover(ITestCoverProvider provider, NCPin pin, NcTestCoverage cover)
		{
			return provider.Enabled && provider.ValidCover(pin).HasCover(cover);
		}


		private bool IsWritable(NCPin pin)
		{
			// Pins on in-profile external hardware are writable. JTAG pins need an output scan
			// cell, either their own or one on their grouped pin whose net is not constant.
			if(!m_directAccessFinder.OnExternalHardwareInProfile(pin, Profile))
			{
				if(m_queryProfile.IsJtagDeviceInProfile(pin.Component, Profile))
					if(pin.ScanCellO == null)
						return pin.GroupedPin?.ScanCellO != null && !pin.GroupedPin.Net.IsConstantNet;
					else
						return true;
				else
					return false;
			}
			else
				return true;
		}


		private ( PinList, bool FormsLoop ) FindPinsOnSuperNetSection(
				NCSuperNet superNet, NCConnector connection, NCPin startPin)
		{
			PinList pins = new PinList();
			var nets = new HashSet<NCNet>();
			var connectionsEncounted = new HashSet<NCConnectionBase>();
			bool FormsLoop = false;


			superNet.ExploreNetSection(connection, startPin, nets, connectionsEncounted);
			// The side map is created once, seeded with both connector pins mapped to empty
			// arrays.
			if(superNet.MemberNets.Count > 2 
					&& CoverageType == CoverageSourceType.ProvidesXJEaseTestOrMore
					&& m_memberNetsBySide == null)
			{
				m_memberNetsBySide = new MultiValueDictionary<NCPin, NCNetBase>
				{
					{ connection.To, new NCNetBase[0] },
					{ connection.From, new NCNetBase[0] }
				};
			}


			foreach(NCNet net in nets)
			{
				// Nets are recorded only under a pin seeded above, which is the side being
				// explored.
				if(m_memberNetsBySide?.Contains(startPin) == true)
				{
					m_memberNetsBySide.Add(startPin, net);
				}

				foreach(NCPin p in net.DirectlyConnectedPins)
				{
					pins.Add(p);

					// Finding the connector's opposite pin inside this section marks a loop.
					if(p == connection.OtherPin(startPin))
						FormsLoop = true;
				}
			}


			return ( pins, FormsLoop  );
		}

		protected virtual bool IsProviderSourceCorrect(ITestCoverProvider provider)
		{
			return true;
		}


		/// <summary>
		/// The pin's providers of this check's profile and source that carry open or stuck cover.
		/// </summary>
		private List<ITestCoverProvider> GetProvidersWithOpenStuckHighAndLow(NCPin pin)
		{
			const NcTestCoverage openOrStuck = NcTestCoverage.Open | NcTestCoverage.StuckHigh | NcTestCoverage.StuckLow;
			return pin.TestCoverProviders
				.Where(p => p.Profile == Profile && IsProviderSourceCorrect(p) && (p.Cover & openOrStuck) != NcTestCoverage.None)
				.ToList();
		}
	}
}
