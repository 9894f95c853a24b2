/*
 * Resolves the analyser's stored constant pins to board components through the chain, then either
 * shows them as a read-only list or passes them to the constant pin controller and clears them.
 * Descriptors are built lazily, so every enumeration re-reads the analyser's current pins.
 */
using System.Collections.Generic;
using System.Linq;

using Autofac;

using MELMELIA.Common;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
	public class ConvertAnalyserPinsController : IConvertAnalyserPinsController
	{
		public ConvertAnalyserPinsController(AnalyserProjectInfo analyserInfo, IChainDescription chain, IQueryPinController pinController, IConstantPinController constantPins)
		{
			m_analyserInfo = analyserInfo;
			m_chain = chain;
			m_pinController = pinController;
			m_constantPins = constantPins;
		}

		public IListViewModel GetSetOfAnalyserPins()
		{
			// The model keeps the lazy sequence, so its rows track later changes and become empty
			// after DiscardAll.
			return new ListViewModel(m_pinController, GetDescriptors());
		}

		public void ConvertAll()
		{
			// ToList builds every descriptor before DiscardAll clears the list that the lazy
			// sequence reads.
			m_constantPins.AddConstantPins(GetDescriptors().ToList());

			DiscardAll();
		}

		public void DiscardAll()
		{
			m_analyserInfo.ConstantPins.Clear();

			OnDiscardAll();
		}

		/// <summary>
		/// Subclass hook that runs after the analyser's pins have been cleared.
		/// </summary>
		protected virtual void OnDiscardAll()
		{
		}

		private IEnumerable<ConstantPinDescriptor> GetDescriptors()
		{
			foreach (var constantPin in m_analyserInfo.ConstantPins)
			{
				// Pins whose position is past the chain's end are skipped; with three components,
				// position 3 is dropped.
				if (constantPin.ChainPosition < m_chain.ChainOrder.Count)
				{
					var component = m_chain.ChainOrder[constantPin.ChainPosition];

					yield return new ConstantPinDescriptor(new PinDescriptor(component.Board.Name, component.Reference, constantPin.Pin), constantPin.PinValue, constantPin.Note, constantPin.Enabled);
				}
			}
		}

		private readonly AnalyserProjectInfo m_analyserInfo;
		private readonly IChainDescription m_chain;
		private readonly IQueryPinController m_pinController;
		private readonly IConstantPinController m_constantPins;

		private class ListViewModel : ReadOnlyListViewModel
		{
			public ListViewModel(IQueryPinController pinController, IEnumerable<ConstantPinDescriptor> pins)
			{
				m_pinController = pinController;
				m_pins = pins;
			}

			public override IEnumerable<IListViewRow> Rows
			{
				get
				{
					foreach (var pin in m_pins)
					{
						yield return new ListViewRow(m_pinController.DisplayName(pin.Pin), pin.State.GetDescription(), pin.Note, pin.Enabled.ToString());
					}
				}
			}

			private readonly IQueryPinController m_pinController;
			private readonly IEnumerable<ConstantPinDescriptor> m_pins;
		}
	}
}
