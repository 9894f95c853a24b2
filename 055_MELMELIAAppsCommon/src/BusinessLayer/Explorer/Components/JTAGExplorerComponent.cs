/*
 * Shows a JTAG device in the explorer as a twelve-column pin table plus rows read from its BSDL
 * data. These BSDL rows are appended after the base component properties. In summary mode they
 * come back flat; otherwise they are grouped under a single "JTAG Properties" table.
 * JtagCoreProperties is protected and GetJtagSpecificProperties is internal virtual, so a subclass
 * can reuse the per-core rows and replace how they are grouped.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
	internal class JTAGExplorerComponent : ExplorerComponent
	{
		/// <summary>
		/// Used to turn BSDL file paths into project-relative names and to create the file object
		/// tagged on the BSDL row.
		/// </summary>
		private readonly IProjectState m_projectState;

		public JTAGExplorerComponent(DeviceDescriptor device,
									 IExplorerPinFactory pinFactory,
									 IQueryDeviceController queryDevice,
									 INetClassesController netClasses,
									 IQueryPinController queryPin,
									 IProjectState projectState,
									 ITestExplorerComponent testExplorerComponent)
			: base(device, pinFactory, queryDevice, netClasses, queryPin,
				   testExplorerComponent)
			=> m_projectState = projectState;

		protected override TreeListComboRow GetPinTree(
			IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
		{
			var pinTable = new TreeListComboTable("Pin List", "Pin List")
			{
				ExpandedTableColumnNames =
					new[]
					{
						"Pin Number", "Pin Name", "Net", "Type", "Input Cell",
						"Control Cell", "Output Cell", "1149.6 pin?",
						"Disable Value", "Busses", "Net Disable Value",
						"Other Busses on Net"
					}
			};
			pinTable.ColumnSorters[0] = PinComparer.Instance;

			StringKeyCollection<PinDescriptor> pins =
				m_queryDevice.GetPinsOnDevice(Descriptor);
			foreach (PinDescriptor pd in pins)
			{
				var pin = m_pinFactory.Create(pd);
				pinTable.AddTableRow(
					pin.GetPropertiesForDisplayOnJtagDevice(pinChain,
															services));
			}

			return pinTable;
		}

		/// <summary>
		/// Base rows come first and the JTAG rows follow, built from Component, the base's
		/// component record for this device.
		/// </summary>
		public override IEnumerable<TreeListComboRow> GetComponentProperties(
			bool isSummary, IEnumerable<PinDescriptor> pinChain)
			=> base.GetComponentProperties(isSummary, pinChain)
					.Concat(GetJtagSpecificProperties(Component, isSummary));

		public override ChainLinkType LinkType => ChainLinkType.JtagComponent;

		internal virtual IEnumerable<TreeListComboRow> GetJtagSpecificProperties(
			NCComponent comp, bool isSummary)
		{
			if (isSummary) return JtagCoreProperties(comp);

			var table = new TreeListComboTable("JTAG Properties",
											   "JTAG Properties");
			foreach (TreeListComboRow r in JtagCoreProperties(comp))
				table.AddTableRow(r);

			// Wraps the table as a one-item sequence, so both branches return the same type.
			return table.Singleton();
		}

		/// <summary>
		/// Runs lazily as the caller enumerates. comp and comp.Bsdl are read without a null check
		/// on the first step.
		/// </summary>
		protected IEnumerable<TreeListComboRow> JtagCoreProperties(
			NCComponent comp)
		{
			string file = m_projectState
				.GetRelativeProjectFilename(comp.Bsdl.Filename);
			// X8 pads to eight upper-case hex digits, so an ID code value of 0x1A2B shows as
			// 0x00001A2B; the mask below is formatted the same way.
			var idCode = $"0x{comp.Bsdl.IdCode.Value:X8}";

			// The text shows the project-relative name, while Tag carries a file object made from
			// the full BSDL filename.
			yield return new TreeListComboRow("BSDL File", file)
			{
				Tag = m_projectState.ProjectIo
					.CreateFile(comp.Bsdl.Filename, MelmeliaFileType.Bsdl)
			};
			yield return new TreeListComboRow("ID Code", idCode);
			yield return
				new TreeListComboRow("ID Code mask",
									 $"0x{comp.Bsdl.IdCode.Mask:X8}");
			yield return new TreeListComboRow("1149.6 enabled?",
											  comp.Bsdl.IsACComponent
												  ? "Yes"
												  : "No");
			yield return new
				TreeListComboRow("Boundary Length",
								 comp.Bsdl.BoundaryLength.ToString());
			yield return new
				TreeListComboRow("Instruction Length",
								 comp.Bsdl.InstructionLen.ToString());
			yield return new
				TreeListComboRow("Max TCK frequency",
								 comp.Bsdl.MaxFrequency.Format());
		}

		public override string ToString()
			=> $"{base.ToString()} (JTAG)";
	}
}
