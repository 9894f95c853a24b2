/*
 * Colours schematic nets by their JTAG access class and later restores their original look.
 * ShowInitialJtagAccess records the colour and line width of each listed net into m_vdNetStates,
 * then applies the six access colours in turn, using width 3 for classes whose setting is checked
 * and 1 otherwise. HideJtagAccess restores the recorded values and empties the list, so it must
 * follow a show. Both run their work on a pool thread behind a modal progress dialog, with redraw
 * switched off so the view repaints once at the end.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ViewDraw;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Project)]
	class DxDesignerNetColouringController : INetColouringController
	{
		private readonly NetJtagAccessData m_netData;
		private readonly INetlistBuilder m_importer;
		private readonly INetAccessColours m_colours;
		private readonly JtagAccessSettings m_jtagAccessSettings;
		private readonly INotificationController m_notifications;
		private readonly IVdApp m_viewDrawApp;
		/// <summary>
		/// Snapshot of original looks, filled by RecordOriginalNetStates and emptied by
		/// HideJtagAccess; it lives as long as this project-scoped instance.
		/// </summary>
		private List<VdNetState> m_vdNetStates = new List<VdNetState>();

		// struct that used to save a net's state
		private struct VdNetState
		{
			public readonly DxDesignerNet DxDesignerNet;
			public readonly string Id;
			public readonly Color OrigColour;
			public readonly int OrigWidth;

			public VdNetState(DxDesignerNet net)
			{
				DxDesignerNet = net;
				// A DxDesignerNet reports exactly one line id, so First() takes that id.
				Id = net.LineIds.First();
				OrigColour = net.NetColour;
				OrigWidth = net.LineWidth;
			}
		}

		public DxDesignerNetColouringController(
			NetJtagAccessData netData,
			INetlistBuilder importer,
			INetAccessColours colours,
			JtagAccessSettings jtagAccessSettings,
			INotificationController notifications,
			IVdApp viewDrawApp)
		{
			m_netData = netData;
			m_importer = importer;
			m_colours = colours;
			m_jtagAccessSettings = jtagAccessSettings;
			m_notifications = notifications;
			m_viewDrawApp = viewDrawApp;
		}

		#region INetColouringController Members
		public void ShowInitialJtagAccess()
		{
			ShowProgressBar(progress =>
			{
				RecordOriginalNetStates();

				// turn off rendering to speed up the process
				PreSettingColours();

				// Passing save as false stops each call from toggling redraw itself, because the
				// outer Pre/Post pair covers all six calls. If a net name is listed under more
				// than one colour, the colour from the later call stays.
				ShowAccess(m_colours.ReadWrite, "read-write", progress, m_jtagAccessSettings.ReadWriteChecked, false);
				ShowAccess(m_colours.ReadOnly, "read-only", progress, m_jtagAccessSettings.ReadChecked, false);
				ShowAccess(m_colours.WriteOnly, "write-only", progress, m_jtagAccessSettings.WriteChecked, false);
				ShowAccess(m_colours.Tap, "TAP", progress, m_jtagAccessSettings.TapChecked, false);
				ShowAccess(m_colours.PowerGround, "power/ground", progress, m_jtagAccessSettings.PowerChecked, false);
				ShowAccess(m_colours.NoAccess, "no-access", progress, m_jtagAccessSettings.NoAccessChecked, false);

				// render now to show results
				PostSettingColours();
			});
		}

		public void HideJtagAccess(bool save = true)
		{
			ShowProgressBar(progress =>
			{
				// Progress here counts recorded line states, not net names, so one physical net
				// with several base nets moves the bar several times.
				var total = m_vdNetStates.Count;
				var count = 1;

				// turn off rendering to speed up the process
				PreSettingColours();

				foreach (var vdNetState in m_vdNetStates)
				{
					vdNetState.DxDesignerNet.NetColour = vdNetState.OrigColour;
					vdNetState.DxDesignerNet.LineWidth = vdNetState.OrigWidth;

					ReportProgress(progress, "Hiding JTAG access...", count++, total);
				}

				// Clearing stops a later hide from restoring stale states and lets the next show
				// record afresh.
				m_vdNetStates.Clear();

				// render now to show results
				PostSettingColours();
			});
		}

		public void ShowReadWriteAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.ReadWrite, "read-write", progress, bold, save);
		}

		public void ShowReadAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.ReadOnly, "read-only", progress, bold, save);
		}

		public void ShowWriteAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.WriteOnly, "write-only", progress, bold, save);
		}

		public void ShowTapAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.Tap, "TAP", progress, bold, save);
		}

		public void ShowPowerAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.PowerGround, "power/ground", progress, bold, save);
		}

		public void ShowNoAccess(IProgress<Progress> progress, bool bold, bool save)
		{
			ShowAccess(m_colours.NoAccess, "no-access", progress, bold, save);
		}

		public void PreSettingColours()
		{
			m_viewDrawApp.SetRedraw(false);
		}

		public void PostSettingColours()
		{
			// update the view now
			m_viewDrawApp.SetRedraw(true);
			m_viewDrawApp.ActiveView.Refresh();
		}

		#region Implementation
		/// <summary>
		/// With save true (the single-class public methods), this call toggles redraw itself; with
		/// save false, the caller must do it.
		/// </summary>
		private void ShowAccess(Color colour, string description, IProgress<Progress> progress, bool bold, bool save)
		{
			if (save)
			{
				// turn off rendering to speed up the process
				PreSettingColours();
			}

			// don't need to respond to updates as they are expected as the nets are changed
			using (new DocumentUpdater(m_notifications))
			{
				// Net names are looked up by colour key. The progress total is the number of
				// names, so names with no matching board net leave the bar short of 100%.
				var netNamesToColour = m_netData.GetAllNetColours()[colour];
				var total = netNamesToColour.Count;
				var count = 1;

				foreach (var net in m_importer.DesignerBoard.Nets.Where(n => netNamesToColour.Contains(n.Name)))
				{
					foreach (var dxNet in (net as PhysicalNet).BaseNets.OfType<DxDesignerNet>())
					{
						dxNet.NetColour = colour;

						if (bold)
						{
							// Width 3 marks a bold class and 1 a normal one; the original width
							// can only be restored if RecordOriginalNetStates ran first.
							dxNet.LineWidth = 3;
						}
						else
						{
							dxNet.LineWidth = 1;
						}
					}

					ReportProgress(progress, $"Showing {description} nets...", count++, total);
				}
			}

			if (save)
			{
				// render now to show results
				PostSettingColours();
			}
		}

		/// <summary>
		/// Captures each base net behind each name in the colour map; names that do not resolve to
		/// a PhysicalNet are skipped.
		/// </summary>
		private void RecordOriginalNetStates()
		{
			foreach (var netList in m_netData.GetAllNetColours().Values)
			{
				foreach (var netName in netList)
				{
					var net = m_importer.DesignerBoard.GetNetByName(netName) as PhysicalNet;
					if (net == null) continue;
					foreach (var dxNet in net.BaseNets.OfType<DxDesignerNet>())
					{
						m_vdNetStates.Add(new VdNetState(dxNet));
					}
				}
			}
		}

		/// <summary>
		/// The action runs on a pool thread while ShowDialog blocks this one. System.Progress posts
		/// each report through the synchronization context present when it is built here, so
		/// UpdateProgress runs on the dialog's thread.
		/// </summary>
		private void ShowProgressBar(Action<IProgress<Progress>> action)
		{
			using (var prog = new ProgressDialog())
			{
				IProgress<Progress> progress = new System.Progress<Progress>(prog.UpdateProgress);
				var task = Task.Run(() =>
				{
					try
					{
						action(progress);
					}
					finally
					{
						// Reported in finally so the dialog still receives Progress.Complete when
						// the action throws.
						progress.Report(Progress.Complete);
					}
				});

				prog.ShowDialog();

				// Waiting after the dialog closes rethrows any exception from the action, wrapped
				// in an AggregateException.
				task.Wait();
			}
		}

		private void ReportProgress(IProgress<Progress> progress, string processDescription, int numberComplete, int totalNumber)
		{
			// A zero total would divide by zero, so nothing is reported for an empty set.
			if (progress == null || totalNumber == 0) return;

			// The result is a fraction, not a percent: 3 of 12 gives 0.25.
			var percentageComplete = (decimal)numberComplete / (decimal)totalNumber;

			progress.Report(new Progress(processDescription, percentageComplete));
		}
		#endregion
		#endregion
	}
}
