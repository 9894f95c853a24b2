/*
 * Puts the layout viewer into a custom colouring mode and paints chosen nets and pins, recording
 * what it changed so ResetColours can restore it. ColorNets and ColourPins each enable the mode
 * first; entering it turns on pin colouring, stops real-time drawing and colour mixing, and sets
 * every layer to near-black, which a handler reapplies whenever the active layer changes.
 * ResetColours leaves the mode, reversing those settings, and then restores recorded pin and
 * object colours.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PCBI;
using PCBI.Automation;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PCBInvestigator
{
	class LayoutViewerCustomColouring
	{		
		private readonly LayoutViewer m_viewer;
		
		private bool m_customColoursEnabled;
		
		/// <summary>
		/// Acts only on a change of state, but the view is refreshed on every assignment, including
		/// repeated ones.
		/// </summary>
		private bool UseCustomColours
		{
			get { return m_customColoursEnabled; }
			set
			{
				if(value && !m_customColoursEnabled)
				{
					m_customColoursEnabled = true;
					IAutomation.ColorPins = true;
					IAutomation.RealTimeDrawing = false;
					m_viewer.Investigator.IColorsetting.ColorMix = DrawingMode.NONE;
					IStep step = m_viewer.Investigator.GetCurrentStep();
					if(step != null)
					{
						// Active layers are disabled before the colour change and re-enabled after
						// it; inactive layers are only recoloured.
						var ll = step.GetActiveLayerList();
						foreach(string name in step.GetAllLayerNames())
						{
							ILayer l = step.GetLayer(name);
							bool on = ll.Contains(l);
							if(on)
							{
								l.DisableLayer();
							}
							l.Col = Color.FromArgb(255, 1, 1, 1); //When colours are turned off, the minimum allowed colour is 1,1,1, don't know why
							if(on)
							{
								l.EnableLayer(true);
							}
						}
					}
					m_viewer.Investigator.UseColoredTextInLayerList = false;
					m_viewer.Investigator.PCBIActiveLayerChanged += ForceLayerListColourToBlack;
				}
				else if(!value && m_customColoursEnabled)
				{
					// Leaving the mode cycles each active layer off and on again after colour
					// mixing is restored.
					m_customColoursEnabled = false;
					m_viewer.Investigator.PCBIActiveLayerChanged -= ForceLayerListColourToBlack;
					IAutomation.ColorPins = false;
					m_viewer.Investigator.UseColoredTextInLayerList = true;
					m_viewer.Investigator.IColorsetting.ColorMix = DrawingMode.DO_MIX_COLORS;
					IAutomation.RealTimeDrawing = true;
					var ll = m_viewer.Investigator.GetCurrentStep().GetActiveLayerList();
					foreach(ILayer l in ll)
					{
						l.DisableLayer();
						l.EnableLayer(true);
					}
				}
				m_viewer.Investigator.UpdateView(true);
			}
		}
		
		//Object colours we've changed earlier
		private readonly Dictionary<IODBObject, Color> m_originalNetColours = new Dictionary<IODBObject, Color>();
		
		
		//Pin colours we've changed
		private readonly Dictionary<IPin, ICMPObject> m_customPinColours = new Dictionary<IPin, ICMPObject>();

		public LayoutViewerCustomColouring(LayoutViewer viewer)
		{
			m_viewer = viewer;
		}

		private void ForceLayerListColourToBlack(object sender, System.EventArgs e)
		{
			foreach(string name in m_viewer.Investigator.GetCurrentStep().GetAllLayerNames())
			{
				m_viewer.Investigator.GetCurrentStep().GetLayer(name).Col = Color.FromArgb(255, 1, 1, 1);
			}
			
		}

		internal void ColorNets(IEnumerable<string> nets, Color colour, bool activateLayers)
		{
			UseCustomColours = true;
			var step = m_viewer.Investigator.GetCurrentStep();
			if(step == null) return;

			foreach(string netName in nets)
			{
				int netNr = step.GetNetNrFromNetName(netName);
				if(activateLayers)
				{
					step.ActivateNetLayers(netNr);
				}
				var net = step.GetNet(netName);
				if(net == null) continue;
				var layers = net.GetAllUsedLayers(step);
				foreach(var layer in layers)
				{
					System.Collections.Generic.IEnumerable<IODBObject> objs = net.GetAllObjectsOn(layer, m_viewer.Investigator);
					// Only non-null objects that still carry the resolved net number are painted.
					IEnumerable<IODBObject> nonNull = objs.Where(e => e != null && e.PcbNetNumber == netNr);
					nonNull.ForEach(n =>
					{
						// Only the first colour seen is kept, so painting a net red and then blue
						// still restores the colour it had before either call.
						if(!m_originalNetColours.ContainsKey(n))
						{
							m_originalNetColours.Add(n, n.ObjectColor);
						}
						n.ObjectColor = colour;
					});
				}
			}
		}

		internal void ColourPins(IEnumerable<PinRef> pins, Color colour)
		{
			UseCustomColours = true;
			var step = m_viewer.Investigator.GetCurrentStep();
			if(step == null) return;
			
			foreach(var pin in pins)
			{
				// Components are matched by reference designator and the first match wins; unknown
				// components or pins are skipped.
				var x = step.GetAllCMPObjects();
				var cmp = x.Where(cmp2 => cmp2.Ref == pin.Device.Reference)
					.FirstOrDefault();
				if(cmp == null) continue;
				var realPin = cmp.GetPin(pin.Pin);
				if(realPin == null) continue;
				if(!m_customPinColours.ContainsKey(realPin))
				{
					// The component is stored with the pin because resetting a pin colour requires
					// it.
					m_customPinColours.Add(realPin, cmp);
				}
				realPin.SetPinColor(colour, cmp);
			}
		}

		internal void ResetColours()
		{
			// Custom mode is switched off before the recorded colours are put back.
			UseCustomColours = false;
			m_customPinColours.ForEach(p => p.Key.ResetPinColor(p.Value));
			m_originalNetColours.ForEach(n => n.Key.ObjectColor = n.Value);
		}
	}
}
