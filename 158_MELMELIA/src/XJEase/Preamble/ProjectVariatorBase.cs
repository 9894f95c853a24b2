/*
 * Applies a variant's per-board overrides to a loaded project, recording problems in Errors
 * instead of throwing. ApplyVariant guards the call, then ApplyVariantCore first caches the
 * devices that are endpoints of device-to-device connections. Both validators read that shared
 * set, so the cache must be filled before any categorisation change. For each board with variant
 * data it swaps schematics and BOM, re-categorises devices, and edits connections, disconnects,
 * constant pins and config values. After the boards it handles inter-board connections, records
 * compile states and sets deselected profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.ProjectClasses.Variants.Validation;
using MELMELIA.XJEase.Engine;
using Variants = MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.XJEase.Preamble
{
	public abstract class ProjectVariatorBase
	{
		/// <summary>
		/// Filled by CacheConnectDevices; the validators' lambdas read this field when they run, so
		/// they always see its current contents.
		/// </summary>
		private readonly HashSet<DeviceRef> m_connectDevices = new HashSet<DeviceRef>();
		private readonly DeviceVariationValidation m_deviceValidation;
		private readonly PddVariationValidation m_connPddValidation;
		protected readonly Project m_project;
		protected readonly MelmeliaProject m_xjd;
		private protected readonly CircuitFileState m_circuitFileState;

		/// <summary>
		/// Passes null for m_xjd, so that field is null for variators built from an engine.
		/// </summary>
		protected ProjectVariatorBase(XJEEngine engine)
			: this(engine.Preamble, engine.CircuitState, null)
		{
			
		}

		private protected ProjectVariatorBase(Project project, CircuitFileState state, MelmeliaProject xjd)
		{
			m_project = project;
			m_circuitFileState = state;
			m_xjd = xjd;
			m_deviceValidation = new DeviceVariationValidation(x => m_connectDevices.Contains(x));
			m_connPddValidation = new PddVariationValidation(x => m_connectDevices.Contains(x));
			// Errors is set by its property initializer before this body runs, so it can be
			// attached here.
			Errors.Attach(project.ProjectTracker);
		}

		public InvalidVariationErrorCollection Errors { get; } = new InvalidVariationErrorCollection();

		public void ApplyVariant(Variants.Variant data)
		{
			// A failed parse or a null variant makes the call a no-op that records no errors.
			if (m_project.ParseFailed || data == null)
				return;
			ApplyVariantCore(data);
		}

		protected virtual void ApplyVariantCore(Variants.Variant variant)
		{
			CacheConnectDevices();
			foreach (Board board in m_project.Boards)
			{
				Variants.BoardVariantData data;
				// A board with no entry in BoardData keeps its current state, because TryGetValue
				// leaves data null.
				variant.BoardData.TryGetValue(board.Name, out data);

				if (data != null)
				{
					if (data.HasSchematicData)
					{
						board.SetSchematics(data.SchematicFiles);
					}

					if (data.HasBomData)
					{
						board.BomInfo = data.BomParameters;
					}

					Variants.BoardVariationCollection variations = data.Variations;
					// ToDictionary runs the grouping here, so each board's config values are
					// grouped by reference before any variation is applied; UpdateConfigValues
					// uses these groups as the baseline.
					var boardConfigValues = board.ConfigValues.GroupBy(c => c.Reference)
						.ToDictionary(c => c.Key, c => c.Select(a => a));

					// Each step removes a device's current categorisation before adding the new
					// one, so a device ends up in the last category that lists it.
					ApplyFunctionallyTestedRemovedVariations(board, variations.FunctionallyTestedRemovedVariations);
					ApplyDeviceVariations(board, variations.JtagDeviceVariations, (b, d) => b.AddJTAGDevice(d));
					ApplyDeviceVariations(board, variations.TestDeviceVariations, (b, d) => b.AddTestDevice(d));
					ApplyDeviceVariations(board, variations.LogicDeviceVariations, (b, d) => b.AddLogicDevice(d));
					ApplyDeviceVariations(board, variations.IgnoreDeviceVariations, (b, d) => b.AddIgnoredDevice(d));
					ApplyDeviceVariations(board, variations.UnfittedDeviceVariations, (b, d) => b.AddUnfittedDevice(d));
					ApplyDeviceVariations(board, variations.ExcludedDeviceVariations, (b, d) => b.AddExcludedDevice(d));
					UpdateBoardConnections(board, data);
					UpdateDisconnects(board, data);
					UpdateConstantPins(board, data);
					UpdateConfigValues(board, data, boardConfigValues);
				}
			}

			UpdateInterBoardConnections(variant);
			UpdateTestDeviceCompileStates();
			// Chain profiles the variant does not name are deselected, e.g. chain A, B, C with
			// variant profiles B gives A, C.
			m_project.DeselectedProfiles = m_project.Chain.Profiles.Select(p => p.Name).Except(variant.Profiles)
				.ToReadonlyList();
		}

		private void CacheConnectDevices()
		{
			m_connectDevices.Clear();
			foreach (ConnectDevices connection in m_project.AllDeviceToDeviceConnections)
			{
				m_connectDevices.Add(connection.DeviceFrom);
				m_connectDevices.Add(connection.DeviceTo);
			}
		}

		private void ApplyFunctionallyTestedRemovedVariations(Board board,
			IEnumerable<Variants.FunctionallyTestedRemovedVariation> variations)
		{
			foreach (var variation in variations)
			{
				RemoveCurrentCategorisation(variation, board, variation.Device.Reference, Uncategorise.NonJtag);
			}
		}

		/// <summary>
		/// Returns true only when an error was recorded, so callers use it as a "validation failed,
		/// stop" test.
		/// </summary>
		protected bool AddError(Variants.Variation variation, Error error)
		{
			if (error == null)
				return false;
			Errors.AddError(variation, error);
			return true;
		}


		private enum Uncategorise
		{
			All,
			JustJtag,
			NonJtag
		}

		/// <summary>
		/// Returns false when validation records an error, and then nothing is removed.
		/// </summary>
		private bool RemoveCurrentCategorisation(Variants.Variation variation, Board board, string reference,
			Uncategorise uncategorise)
		{
			// A reference that is not a board device is treated as a PDD connection reference.
			board.Devices.TryGetValue(reference, out var device);

			if (device == null)
			{
				ConnectPDD connPdd = board.FindPDDConnection(reference);
				if (AddError(variation, m_connPddValidation.Validate(connPdd, variation)))
					return false;
				// After validation passes, the PDD connection itself is removed and the call
				// reports success.
				board.RemoveConnection(connPdd);
				return true;
			}

			if (AddError(variation, m_deviceValidation.Validate(device, variation)))
				return false;

			// Gives the JTAG device attached to a test device, or null for any other device.
			JtagDeviceBase GetJtagDevice()
			{
				if (device is TestDevice testDevice && testDevice.JtagDevice != null)
				{
					return testDevice.JtagDevice;
				}

				return null;
			}

			// Picks what to remove. JustJtag yields the device if it is JTAG, otherwise a test
			// device's attached JTAG device. NonJtag yields the device unless it is JTAG. All
			// yields the device plus any attached JTAG device.
			IEnumerable<Device> Devices()
			{
				switch (uncategorise)
				{
					case Uncategorise.JustJtag:

						if (device is JtagDeviceBase)
						{
							yield return device;
							break;
						}

						if (GetJtagDevice() is JtagDeviceBase jtag)
							yield return jtag;

						break;
					case Uncategorise.NonJtag:

						if (device is JtagDeviceBase) yield break;

						yield return device;

						break;
					case Uncategorise.All:
						yield return device;

						if (GetJtagDevice() is JtagDeviceBase jtag2)
							yield return jtag2;

						break;
				}
			}

			foreach (var uncategorisedDevice in Devices())
			{
				// Removal is by reference from the list matching each yielded type; a type outside
				// these cases throws.
				switch (uncategorisedDevice)
				{
					case TestDevice _:
						board.RemoveTestDevice(reference);
						break;
					case JtagDeviceBase _:
						board.RemoveJTAGDevice(reference);
						break;
					case LogicDevice _:
						board.RemoveLogicDevice(reference);
						break;
					case UnfittedDevice _:
						board.RemoveUnfittedDevice(reference);
						break;
					case IgnoredDevice _:
						board.RemoveIgnoredDevice(reference);
						break;
					case ExcludedDevice _:
						board.RemoveExcludedDevice(reference);
						break;
					default:
						throw new InvalidOperationException(
							$"Unknown device type {device.GetType()} encountered while parsing Variant");
				}
			}

			// Also true when Devices yielded nothing, so the caller still adds the new
			// categorisation.
			return true;
		}

		private void UpdateBoardConnections(Board board, Variants.BoardVariantData data)
		{
			foreach (Variants.ConnectionVariation connection in data.Variations.ConnectionVariations)
			{
				if (connection.Connection is ConnectPDD pdd)
				{
					// The new PDD connection is added only if the old categorisation or connection
					// was removed without a validation error.
					if (RemoveCurrentCategorisation(connection, board, pdd.Reference.Reference, Uncategorise.NonJtag))
						AddError(connection, board.Project.AddConnection(board.Name, pdd));
				}
				else
				{
					// Other connection kinds are matched by Equals against the board's existing
					// intra-board connections.
					IConnectionListItem curConnection =
						board.IntraBoardConnections.FirstOrDefault(c => c.Equals(connection.Connection));

					UpdateConnection(curConnection, connection, board.Name);
				}
			}
		}
 
		/// <summary>
		/// Replaces a matched connection with the variation's; an unmatched one becomes a
		/// missing-root error. boardName is null for inter-board connections.
		/// </summary>
		private void UpdateConnection(IConnectionListItem curConnection, Variants.ConnectionVariation variation, string boardName)
		{
			if (curConnection != null)
			{
				m_project.RemoveConnections(new[] { curConnection });
				AddError(variation, m_project.AddConnection(boardName, variation.Connection));
			}
			else
			{
				AddError(variation, variation.CreateMissingRootElementError());
			}
		}

		private void UpdateDisconnects(Board board, Variants.BoardVariantData data)
		{
			foreach (Variants.DisconnectPinVariation disconnectionVariation in data.Variations
				.DisconnectPinVariations)
			{
				DisconnectPin pin = disconnectionVariation.Pin;

				DisconnectPin curPin = board.GetDisconnect(pin.Pin);

				if (curPin != null)
				{
					// Only the Enabled flag comes from the variation; the existing pin and note
					// are kept.
					board.EditDisconnect(curPin.Pin, curPin.Note, pin.Enabled);
				}
				else
				{
					AddError(disconnectionVariation, disconnectionVariation.CreateMissingRootElementError());
				}
			}
		}

		private void UpdateConstantPins(Board board, Variants.BoardVariantData data)
		{
			foreach (Variants.ConstantPinVariation constVariation in data.Variations.ConstantPinVariations)
			{
				ConstantPin pin = constVariation.Pin;
				// Constant pins are matched by Key and changed in place; only Enabled is copied.
				ConstantPin curPin = board.ConstantPins.FirstOrDefault(c => c.Key == constVariation.Pin.Key);

				if (curPin != null)
				{
					curPin.Enabled = pin.Enabled;
				}
				else
				{
					AddError(constVariation, constVariation.CreateMissingRootElementError());
				}
			}
		}

		private void UpdateInterBoardConnections(Variants.Variant data)
		{
			foreach (Variants.ConnectionVariation connection in data.InterboardConnectionVariations)
			{
				IConnectionListItem curConnection =
					m_project.InterBoardConnections.FirstOrDefault(c => c.Equals(connection.Connection));
				UpdateConnection(curConnection, connection, null);
			}
		}

		private void UpdateConfigValues(Board board, Variants.BoardVariantData data,
			Dictionary<string, IEnumerable<ConfigValue>> rootConfigValues)
		{
			// First restores every test device's config to the baseline grouped earlier.
			foreach (var (reference, configValues) in rootConfigValues)
			{
				if (board.TestDevices.TryGetValue(reference, out var testDevice))
				{
					board.UpdateDeviceConfig(reference, configValues);
				}
			}

			var configVariationGroups = data.Variations.ConfigurationVariations.GroupBy(c => c.Config.Reference);
			foreach (var configVariationGroup in configVariationGroups)
			{
				string reference = configVariationGroup.Key;
				if (board.TestDevices.TryGetValue(reference, out var testDevice))
				{
					// Materialised so the filtering below works on a fixed list, e.g. existing
					// keys a, b, c with a variation for b gives a, c, then the new b.
					var existing = board.GetDeviceConfig(reference).ToList();

					IEnumerable<ConfigValue> removedConfigs =
						existing.Where(c => configVariationGroup.Any(x => x.Config.Key == c.Key));

					IEnumerable<ConfigValue> modifiedConfigs = existing.Except(removedConfigs)
						.Concat(configVariationGroup.Select(cv => cv.Config));

					board.UpdateDeviceConfig(reference, modifiedConfigs);
				}
				else
				{
					// When the reference is not a test device, every variation in the group is
					// reported as a missing-root error.
					configVariationGroup.ForEach(configVar =>
					{
						AddError(configVar, configVar.CreateMissingRootElementError());
					});
				}
			}
		}

		private void UpdateTestDeviceCompileStates()
		{
			// Only test devices with an NCComponent get a compile state added.
			foreach (TestDevice testDevice in m_project.TestDevices)
			{
				if (testDevice.NCComponent != null)
				{
					m_circuitFileState.TestDevices.Add(new DeviceCompileState(testDevice));
				}
			}
		}

		private void ApplyDeviceVariations<T>(
			Board board, IEnumerable<Variants.DeviceVariation<T>> variations, Func<Board, T, Error> addDevice)
			where T : Device
		{
			foreach (var deviceVariation in variations)
			{
				var variation = deviceVariation.Device;
				// Unfitted devices clear every categorisation including an attached JTAG device,
				// JTAG devices clear only JTAG ones, and others clear only non-JTAG ones.
				var uncat = variation is UnfittedDevice ? Uncategorise.All :
					variation is JtagDeviceBase ? Uncategorise.JustJtag : Uncategorise.NonJtag;

				// The add runs only after a successful removal; any error it returns is recorded
				// against this variation.
				if (RemoveCurrentCategorisation(deviceVariation, board, variation.Reference, uncat))
				{
					AddError(deviceVariation, addDevice(board, variation));
				}
			}
		}
	}
}
