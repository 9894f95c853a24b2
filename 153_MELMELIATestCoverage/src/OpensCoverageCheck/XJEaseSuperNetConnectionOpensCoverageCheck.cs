using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
	/// <summary>
	/// Tightens the super-net opens check for XJEase sources. Before deferring to the base rules,
	/// DetermineOpensCover recomputes three flags. The first says whether open providers on the two
	/// sides come from the same test or from dependent tests. The other two say, for a readable or
	/// writable side, whether providers on the opposite pin use a driver or input across the
	/// connector and give open cover, or give both stuck-high and stuck-low cover with a test
	/// device present. Stuck cover of that kind decides coverage at once; otherwise the base logic
	/// runs, with ReadOrWriteToOpen and BothOpensCover answered by these flags.
	/// </summary>
	internal class XJEaseSuperNetConnectionOpensCoverageCheck : SuperNetConnectionOpensCoverageCheck
	{
		private readonly IQueryPreferredDriverAndInput m_queryPreferred;
		private readonly XJEaseProviderDriverPinFinder m_driverFinder;

		private bool m_canReadOrWriteToOpens;
		private bool m_canReadOrWriteToStuckHighStuckLow;
		private bool m_bothOpensFromSameTest;


		public XJEaseSuperNetConnectionOpensCoverageCheck(NCConnector connection, NCSuperNet superNet,
															 IQueryJtagProfile queryProfile, string profile, DirectAccessFinder directAccessFinder,
															 IQueryPreferredDriverAndInput queryPreferred)
			: base(connection, superNet, queryProfile, profile, directAccessFinder)
		{
			m_queryPreferred = queryPreferred;
			CoverageType = CoverageSourceType.ProvidesXJEaseTestOrMore;

			// The driver finder is bound to the super net of the connection's To pin.
			m_driverFinder = new XJEaseProviderDriverPinFinder(m_queryPreferred, m_connection.To.Net.SuperNet, Profile);
		}


		protected override bool DetermineOpensCover()
		{
			CheckReadAndWriteForXJEase();

			if(m_canReadOrWriteToStuckHighStuckLow)
				return true;

			return base.DetermineOpensCover();
		}


		protected override bool ReadOrWriteToOpen()
		{
			return m_canReadOrWriteToOpens;
		}


		protected override bool BothOpensCover => m_bothOpensFromSameTest;


		protected override bool IsProviderSourceCorrect(ITestCoverProvider provider)
		{
			return provider.SourceType.IsXJEaseTestOrMax() || provider.SourceType == CoverageSourceType.ProvidesXJEaseTestOrMore;
		}


		private void CheckReadAndWriteForXJEase()
		{
			// The flags are reset so results from an earlier call do not carry over.
			m_canReadOrWriteToOpens = false;
			m_canReadOrWriteToStuckHighStuckLow = false;
			m_bothOpensFromSameTest = false;

			// base.BothOpensCover is the broader rule, and the same-test check runs only when it
			// holds.
			if(base.BothOpensCover)
				CheckForRelatedOpensCoverEitherSide();

			// A readable or writable From side checks the To pin's providers. The From pin is
			// checked only if that found no cover.
			if(FromPin.ReadOrWrite)
				CheckPin(m_connection.To, ToPin.HasTestDevice);

			if(ToPin.ReadOrWrite && !m_canReadOrWriteToOpens && !m_canReadOrWriteToStuckHighStuckLow)
				CheckPin(m_connection.From, FromPin.HasTestDevice);
		}


		private void CheckForRelatedOpensCoverEitherSide()
		{
			IEnumerable<ITestCoverProvider> GetXJEaseProvidersWithOpen(NCPin pin) =>
				m_providersWithCover[pin].Where(p => HasValidCover(p, pin, NcTestCoverage.Open));

			var fromSide = GetXJEaseProvidersWithOpen(m_connection.From);
			var toSide = GetXJEaseProvidersWithOpen(m_connection.To).ToList();

			// If either open provider provides the same test
			if(fromSide.Any(p => toSide.Any(q => p == q || p.HasDependentProvider(q) || q.HasDependentProvider(p))))
				m_bothOpensFromSameTest = true;
		}


		private void CheckPin(NCPin pin, bool hasTestDevice)
		{
			bool hasStuckHigh = false;
			bool hasStuckLow = false;

			foreach(ITestCoverProvider provider in m_providersWithCover[pin])
			{
				// Stops as soon as either flag is set, including a flag set by the previous
				// CheckPin call.
				if(m_canReadOrWriteToOpens)
					break;
				if(m_canReadOrWriteToStuckHighStuckLow)
					break;

				// We need to find the associated pin on the superNet.
				NCPin otherPin = provider.PinsCovered.FirstOrDefault(p => p.Net == pin.Net);

				(NCPin driver, NCPin input) = m_driverFinder.GetDriverAndInput(provider, otherPin);

				// Cover counts only when the provider's driver or input lies across the connector
				// from this pin.
				if(IsDriverLocatedOnOtherSideOfConnector(pin, driver) || IsDriverLocatedOnOtherSideOfConnector(pin, input))
				{
					// Open cover needs an XJEase-or-max source, unless both opens come from the
					// same test.
					if(provider.SourceType.IsXJEaseTestOrMax() || m_bothOpensFromSameTest)
						if(HasValidCover(provider, pin, NcTestCoverage.Open))
							m_canReadOrWriteToOpens = true;

					if(HasValidCover(provider, pin, NcTestCoverage.StuckHigh))
						hasStuckHigh = true;
					if(HasValidCover(provider, pin, NcTestCoverage.StuckLow))
						hasStuckLow = true;
				}
			}

			// Non-short-circuit &, so all three conditions must hold for stuck cover to decide.
			if(hasTestDevice & hasStuckHigh & hasStuckLow)
				m_canReadOrWriteToStuckHighStuckLow = true;
		}


		private bool IsDriverLocatedOnOtherSideOfConnector(NCPin thisPin, NCPin driverOrInput)
		{
			if(driverOrInput == null)
				return false;

			NCNet driverNet = driverOrInput.Net;

			// A driver or input on this pin's own net is not across the connector.
			if(thisPin.Net == driverNet)
				return false;


			NCPin otherPin = m_connection.OtherPin(thisPin);

			if(otherPin.Net == driverNet)
				return true;

			// Without the side map, only the other pin's own net can match.
			if(m_memberNetsBySide == null)
				return false;

			// We have to do an exact reference comparison, so we can't use .Contains.
			foreach(NCNetBase net in m_memberNetsBySide[otherPin])
			{
				if(driverNet == net)
					return true;
			}

			return false;
		}
	}
}
