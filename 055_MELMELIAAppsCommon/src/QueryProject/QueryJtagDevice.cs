/*
 * Answers questions about a project's JTAG devices: whether their BSDL files are parsed, the TDI
 * pin, ID codes and masks, the maximum TCK frequency, internal pulls and the BSDL files in use.
 * Each query first finds the device on its board with FindJtagDevice. Visit then branches between
 * a single JTAG device and a multicore device. For multicore devices, most queries keep only the
 * cores named in the descriptor. When the board is not found, the queries return false, null or an
 * empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
	[Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
	internal class QueryJtagDevice : IQueryJtagDevice
	{
		public QueryJtagDevice(IProjectState projectState, INetClassesController netClasses)
		{
			m_project = projectState.Preamble;
			m_queryNetClasses = netClasses;
		}


		public bool IsBsdlFileParsed(DeviceDescriptor descriptor)
		{
			var jDev = FindJtagDevice(descriptor);
			if (jDev is null) {
				return false;
			}

			// For multicore devices, every core must be parsed; a device with no cores counts as
			// parsed, since All is true on an empty sequence.
			return jDev.Visit(jtag: j => j.Bsdl.BsdlFileParsed,
			                  multicore: m => m.Cores.All(c => c.BsdlFileParsed));
		}


		public PinDescriptor? GetTdiPin(JTAGDeviceDescriptor descriptor)
		{
			// Multicore devices take TDI from the descriptor's own pins; single devices read it
			// from the net-class component's TAP pins.
			if (descriptor.IsMulticore) {
				return new PinDescriptor(descriptor.Device, descriptor.JtagPins.Tdi);
			}

			var cpt = m_queryNetClasses.GetNCComponent(descriptor.Device);
			if (cpt is null) {
				return null;
			}

			return cpt.TapPin[NCPinType.Tap_TDI] is {} tdiPin ? tdiPin.ToDescriptor() : null;
		}


		public IEnumerable<uint?> GetIdCode(JTAGDeviceDescriptor descriptor)
		{
			var jDev = FindJtagDevice(descriptor.Device);
			if (jDev is null) {
				return Enumerable.Empty<uint?>();
			}

			return jDev.Visit(jtag: j => new uint?[] { j.Bsdl.IdCode },
			                  multicore: m => m.Cores.Where(c => IncludeCore(c, descriptor)).Select(c => c.IdCode));
		}


		public IEnumerable<uint?> GetIdCodeMask(JTAGDeviceDescriptor descriptor)
		{
			var jDev = FindJtagDevice(descriptor.Device);
			if (jDev is null) {
				return Enumerable.Empty<uint?>();
			}

			return jDev.Visit(jtag: j => new uint?[] { j.Bsdl.IdCodeMask },
			                  multicore: m => m.Cores.Where(c => IncludeCore(c, descriptor)).Select(c => c.IdCodeMask));
		}


		public Frequency? GetMaxTckFrequency(JTAGDeviceDescriptor descriptor)
		{
			var jdev = FindJtagDevice(descriptor.Device);
			if (jdev is null) {
				return null;
			}

			// The slowest core limits the shared clock, so the minimum is taken: cores at 10 and
			// 25 MHz give 10 MHz. Min skips nulls and returns null when no included core has a
			// component.
			return jdev.Visit(jtag: j => (j.NCComponent != null) ? jdev.NCComponent.Bsdl.MaxFrequency : null as Frequency?,
			                  multicore: m => m.Cores.Where(c => c.Component != null && IncludeCore(c, descriptor)).Min(c => (Frequency?)c.Component!.Bsdl.MaxFrequency));
		}


		public bool HasInternalPulls(JTAGDeviceDescriptor descriptor)
		{
			// True when any included core's BSDL declares internal pulls, whether the pull value
			// is true or false.
			return GetTestInternalPulls(descriptor).Any(x => x.HasValue);
		}


		public IEnumerable<bool?> GetTestInternalPulls(JTAGDeviceDescriptor descriptor)
		{
			var jDev = FindJtagDevice(descriptor.Device);
			if (jDev is null) {
				return Enumerable.Empty<bool?>();
			}

			return jDev.Visit(jtag: j => new bool?[] { GetTestInternalPullsValue(j.NCComponent) },
			                  multicore: m => m.Cores.Where(c => IncludeCore(c, descriptor)).Select(c => GetTestInternalPullsValue(c.Component)));
		}


		public IEnumerable<MelmeliaFile> GetBsdlFiles(DeviceDescriptor device)
		{
			var jdev = FindJtagDevice(device);
			if (jdev is null) {
				return Enumerable.Empty<MelmeliaFile>();
			}

			return jdev.Visit(jtag: j => new[] { j.Bsdl.Filename },
			                  multicore: m => m.Cores.Select(c => c.Filename),
			                  @default: _ => Enumerable.Empty<MelmeliaFile>());
		}


		private bool? GetTestInternalPullsValue(NCComponent? cpt)
		{
			// Null means there is no component or its BSDL declares no pulls, which keeps it apart
			// from false.
			if (cpt is null || !cpt.Bsdl.HasInternalPulls) {
				return null;
			}

			return cpt.InternalPulls;
		}


		private static bool IncludeCore(JtagCore core, JTAGDeviceDescriptor descriptor)
		{
			return descriptor.Cores.Any(c => c.Name == core.Name);
		}


		private JtagDeviceBase? FindJtagDevice(DeviceDescriptor descriptor)
		{
			// An empty board name skips the board lookup entirely.
			return !string.IsNullOrEmpty(descriptor.BoardName) && m_project.Boards.TryGetValue(descriptor.BoardName, out Board? board)
			       ? board.JtagDevices[descriptor.Reference]
			       : null;
		}


		private readonly Project m_project;
		private readonly INetClassesController m_queryNetClasses;
	}
}
