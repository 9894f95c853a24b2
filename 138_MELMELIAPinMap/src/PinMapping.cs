/*
 * Holds one 20-pin connector map together with its PIO pins, external hardware pins, SWD pin
 * indices, per-bank voltage settings and the sequences that drive it, and serializes all of it
 * with protobuf-net. Pins are stored by zero-based index, but PinDescription, PioPin and every
 * user-facing message use one-based pin numbers, so code converts with plus or minus one
 * throughout. Edits go through VerifyPin or VerifyExternalPin, which record any rejection in the
 * parse-error list; that list makes IsValid false and stops WriteToFile. The Convert methods copy
 * the map through a private constructor, rewrite the pins for the other hardware layout, and
 * return a list of messages for anything that could not be carried over. CheckPinMap walks the
 * finished map and returns the first rule it breaks, or null when none is broken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Extensions.Collections;
using MELMELIA.Preamble;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.PinMap
{
	/// <summary>
	/// The protobuf-net contract numbers below (1 to 16) identify each stored member, so existing
	/// data only reads back correctly while these numbers stay fixed; the parse-error list has no
	/// number and is never written out.
	/// </summary>
	[ProtoContract(AsReferenceDefault = true)]
	public class PinMapping
	{
		/// <summary>
		/// Every loop over m_pins depends on this count; indices run 0 to 19 and pin numbers run 1
		/// to 20.
		/// </summary>
		public const int PinCount = 20;

		public const int DefaultBankVoltageOut = 3300;

		public const int DefaultBankVoltageIn = 3300;

		/// <summary>
		/// Stored as the input logic level once a custom threshold has been set directly, meaning
		/// the threshold no longer comes from the m_thresholds table; it must never be passed to
		/// InputThresholdFromLogic, which throws for any value missing from that table.
		/// </summary>
		public const int BankVoltageLogicNotSet = -1;

		public const SlewRate DefaultSlewRate = SlewRate.Medium;

		public const SlewRate LEDSlewRate = SlewRate.Slow;

		public const PinInputVoltage DefaultPinInputVoltage = PinInputVoltage.Use_Bank_Input;

		/// <summary>
		/// Matches the I_1V2 input voltage that the conversion and copy code writes onto
		/// soft-ground pins.
		/// </summary>
		public const PinInputVoltage SoftGNDInputVoltage = PinInputVoltage.I_1V2;

		public const DriveStrength DefaultXJLink2Termination = DriveStrength.Term100R;

		public const TdiTmsDriver DefaultTdiTmsDriver = TdiTmsDriver.Tms;

		public const TdiTckDriver DefaultTdiTckDriver = TdiTckDriver.Tck;

		/// <summary>
		/// Zero-based index of pin 1, the first pin that can be powered from USB; the pin number is
		/// always index plus one, so RemovePioPin(Power_Pin1_Index + 1) removes pin 1.
		/// </summary>
		public const uint Power_Pin1_Index = 0u;

		public const uint Power_Pin11_Index = 10u;

		public const int MaxBankVoltage = 3500;

		public const int MinBankVoltage = 1100;

		/// <summary>
		/// Collects every rejection raised by VerifyPin and VerifyExternalPin; a non-empty list
		/// makes IsValid false and stops WriteToFile, and the list is never cleared within this
		/// class.
		/// </summary>
		private readonly List<Error> m_parseErrors = new List<Error>();

		/// <summary>
		/// Sized to PinCount in the public constructor before anything else runs, since AddPioPin
		/// and the power-pin setters index into it during construction.
		/// </summary>
		[ProtoMember(1)]
		private readonly ConnectorPin[] m_pins;

		/// <summary>
		/// Built with this map as its owner in the private constructor; AsReference lets
		/// protobuf-net keep one shared instance for the collection when it is reached by more than
		/// one path.
		/// </summary>
		[ProtoMember(2, AsReference = true)]
		private readonly PioPinCollection m_pioPins;

		[ProtoMember(3)]
		private readonly StringKeyCollection<ExternalHardwarePin> m_externalPins = new StringKeyCollection<ExternalHardwarePin>();

		[ProtoMember(4)]
		private SequenceCollection m_sequences;

		/// <summary>
		/// Bank 1 takes pins at indices 0 to 9 and bank 2 takes pins at indices 10 to 19 (see
		/// UpdateDriveStrengthsOnBank); every value here is in millivolts, with a default of 3300.
		/// </summary>
		[ProtoMember(5)]
		private int m_outputVoltageLogicBank1;

		[ProtoMember(6)]
		private int m_outputVoltageLogicBank2;

		[ProtoMember(7)]
		private int m_inputVoltageLogicBank1;

		[ProtoMember(8)]
		private int m_inputVoltageLogicBank2;

		[ProtoMember(9)]
		private int m_inputVoltageThresholdBank1;

		[ProtoMember(10)]
		private int m_inputVoltageThresholdBank2;

		/// <summary>
		/// When set, the pin at Power_Pin1_Index or Power_Pin11_Index supplies power and cannot
		/// hold a PIO or an SWD assignment.
		/// </summary>
		[ProtoMember(11)]
		private bool m_powerPin1FromUSB;

		[ProtoMember(12)]
		private bool m_powerPin11FromUSB;

		/// <summary>
		/// Returns null when CheckForXJLink1ConversionErrors finds a blocking problem; either way
		/// conversionErrors lists every message gathered, so a converted map may still come back
		/// with warnings. The copy is made with IsXJLink2 false and without power on pin 11, and is
		/// then rewritten pin by pin.
		/// </summary>
		public PinMapping ConvertToXJLink1(out List<string> conversionErrors) {
			conversionErrors = new List<string>();

			if(!CheckForXJLink1ConversionErrors(conversionErrors)) {
				return null;
			}

			var convertedPinmap = new PinMapping(this, false, false);
			convertedPinmap.ConvertPinsToXJLink1(conversionErrors);
			return convertedPinmap;
		}

		/// <summary>
		/// Only pins that the sequences cannot control block this conversion; the copy is switched
		/// to IsXJLink2 true with power on pin 11 cleared, then normalised by ConvertPinsToXJLink2.
		/// </summary>
		public PinMapping ConvertToXJLink2(out List<string> conversionErrors) {
			conversionErrors = new List<string>();

			if(!CheckForUncontrollablePins(conversionErrors)) {
				return null;
			}

			var convertedPinmap = new PinMapping(this, true, false);
			convertedPinmap.ConvertPinsToXJLink2(conversionErrors);
			return convertedPinmap;
		}

		/// <summary>
		/// Converts only when the source layout differs from the one requested; otherwise it
		/// returns the same instance (not a copy) with an empty message list.
		/// </summary>
		public static PinMapping Convert(PinMapping source, bool toXJLink2, out List<string> conversionErrors) {
			if(source.IsXJLink2 && !toXJLink2) {
				return source.ConvertToXJLink1(out conversionErrors);
			}

			if(!source.IsXJLink2 && toXJLink2) {
				return source.ConvertToXJLink2(out conversionErrors);
			}

			conversionErrors = new List<string>();
			return source;
		}

		/// <summary>
		/// Always produces a map with IsXJLink2 true and keeps the current pin-11 power flag. The
		/// private constructor resets bank voltages to their defaults, which is why any non-default
		/// bank voltage is reported here first.
		/// </summary>
		public PinMapping ClearAdvancedSettings(out List<string> conversionErrors) {
			conversionErrors = new List<string>();

			CheckForBankVoltageConversionErrors(conversionErrors);
			var standardPinmap = new PinMapping(this, true, PowerPin11FromUSB);
			standardPinmap.ClearAdvancedPinsSettings(conversionErrors);

			return standardPinmap;
		}

		/// <summary>
		/// Every check runs and adds its messages, but only uncontrollable pins and dynamic-chain
		/// problems make the result false; power on pin 11, SWD pins and non-default bank voltages
		/// are reported as warnings only.
		/// </summary>
		private bool CheckForXJLink1ConversionErrors(List<string> conversionErrors) {
			// power on pin 11
			if(PowerPin11FromUSB) {
				conversionErrors.Add("Pin 11 set as power pin");
			}

			// swd pins
			CheckForSwdErrors(conversionErrors);

			// bank voltages
			CheckForBankVoltageConversionErrors(conversionErrors);

			// pins not usable on XJLink1
			var hasUncontrollablePins = CheckForUncontrollablePins(conversionErrors);

			// dynamic chains
			var hasDynamicChainsErrors = CheckForDynamicChainsErrors(conversionErrors);

			// Both helpers return true when they find nothing, so this is true only when neither
			// found a blocking problem.
			return hasUncontrollablePins && hasDynamicChainsErrors;
		}

		/// <summary>
		/// SwdClk and SwdIo use -1 for "unset", so any value of 0 or more counts as assigned.
		/// </summary>
		private void CheckForSwdErrors(List<string> conversionErrors) {
			if(SwdClk > -1) {
				conversionErrors.Add($"Pin {SwdClk} set as SWD CLK pin");
			}

			if(SwdIo > -1) {
				conversionErrors.Add($"Pin {SwdIo} set as SWD IO pin");
			}
		}

		/// <summary>
		/// Compares against the defaults because the copy made by the private constructor never
		/// carries bank voltages over, so any other value is lost.
		/// </summary>
		private void CheckForBankVoltageConversionErrors(List<string> conversionErrors) {
			if(OutputVoltageBank1 != DefaultBankVoltageOut) {
				conversionErrors.Add(("Non-default output voltage set on bank 1"));
			}

			if(OutputVoltageBank2 != DefaultBankVoltageOut) {
				conversionErrors.Add(("Non-default output voltage set on bank 2"));
			}

			if(InputVoltageLogicBank1 != DefaultBankVoltageIn) {
				conversionErrors.Add(("Non-default input voltage set on bank 1"));
			}

			if(InputVoltageLogicBank2 != DefaultBankVoltageIn) {
				conversionErrors.Add(("Non-default input voltage set on bank 2"));
			}
		}

		/// <summary>
		/// Returns true when no sequence uses a pin that the converted layout cannot drive;
		/// otherwise it returns false and adds one message for each such pin, giving its pin and
		/// sequence name.
		/// </summary>
		private bool CheckForUncontrollablePins(List<string> conversionErrors) {
			var errorsFound = true;

			foreach(var seq in Sequences) {
				var uncontrollablePins = seq.UncontrollablePinsFromConversion(this);

				if(uncontrollablePins.Any()) {
					conversionErrors.AddRange(uncontrollablePins.Select(p => $"Pin {p}, used in sequence {seq.Name}"));
					errorsFound = false;
				}
			}

			return errorsFound;
		}

		/// <summary>
		/// Returns false if any sequence has dynamic-chain or profile steps, or if any sequence is
		/// registered as a subchain reset; each case adds its own message.
		/// </summary>
		private bool CheckForDynamicChainsErrors(List<string> conversionErrors) {
			var hasDynamicChainsErrors = true;

			foreach(var seq in Sequences) {
				if(seq.ContainsDynamicStep) {
					conversionErrors.Add("Sequence " + seq.Name + " contains dynamic chain steps");
					hasDynamicChainsErrors = false;
				}

				if(seq.ContainsProfileStep) {
					conversionErrors.Add("Sequence " + seq.Name + " is set up to run a dynamic profile reset sequence");
					hasDynamicChainsErrors = false;
				}
			}

			// Every entry in SubchainResets counts as a problem, whatever its content.
			foreach(var seq in Sequences.SubchainResets.Values) {
				conversionErrors.Add("Sequence " + seq.Name + " is assigned as a subchain reset sequence");
				hasDynamicChainsErrors = false;
			}

			return hasDynamicChainsErrors;
		}

		/// <summary>
		/// Normalises a copied map for the IsXJLink2 layout: pin 1 becomes an input, pin 4 a 1.2 V
		/// soft ground, and pin 10 a hard ground. Then every other pin has its drive, slew and
		/// input voltage mapped to the options this layout offers.
		/// </summary>
		private void ConvertPinsToXJLink2(List<string> conversionErrors) {
			// tag select pin
			SetPin((int)Power_Pin1_Index, PinUsage.Input,
					DriveStrength.None, SlewRate.None, PinInputVoltage.Use_Bank_Input,
					TdiTmsDriver.None, TdiTckDriver.None);

			// making sure pin 4 is set as soft gnd
			SetPin(3, PinUsage.SoftGround,
					DriveStrength.None, SlewRate.None, PinInputVoltage.I_1V2,
					TdiTmsDriver.None, TdiTckDriver.None);

			// making sure that pin 10 is set as GND
			if(m_pins[9].Usage != PinUsage.GND && m_pins[9].Usage != PinUsage.GND_UNRESERVE) {
				conversionErrors.Add("Pin 10 is not assigned as a ground pin");
			}

			// Pin 10 is forced to ground whatever it held before; the message above records when
			// that replaced some other use.
			SetPin(9, PinUsage.GND,
					DriveStrength.Term100R, SlewRate.Medium, PinInputVoltage.Use_Bank_Input,
					TdiTmsDriver.None, TdiTckDriver.None);

			// fix the remaining pins
			for(var i = 0; i < m_pins.Length; i++) {
				if(i != 3) //ignoring pin 4 as it is already handled
				{
					// Odd indices are even pin numbers; any ground there, except hard-ground pins
					// 10 and 20, becomes a 1.2 V soft ground. For example, a GND on pin 6 (index
					// 5) turns into SoftGround.
					if(i % 2 == 1 && i != 9 && i != 19 && m_pins[i].Usage == PinUsage.GND) {
						m_pins[i].Usage = PinUsage.SoftGround;
						m_pins[i].Strength = DriveStrength.None;
						m_pins[i].Slew = SlewRate.None;
						m_pins[i].InputVoltage = PinInputVoltage.I_1V2;
						continue;
					}

					// A driven pin keeps its strength unless it is High or Low, which map to
					// Term100R. Only PIO pins keep a bank input voltage, so pin 10, which is set
					// to Term100R just above, ends up with InputVoltage None.
					if(m_pins[i].Strength != DriveStrength.None) {
						if(m_pins[i].Strength == DriveStrength.High || m_pins[i].Strength == DriveStrength.Low) {
							m_pins[i].Strength = DriveStrength.Term100R;
						}

						m_pins[i].Slew = SlewRate.Medium; //setting to "medium" as "off" is no longer available

						if(m_pins[i].Usage == PinUsage.PIO) {
							m_pins[i].InputVoltage = PinInputVoltage.Use_Bank_Input;
						}
						else {
							m_pins[i].InputVoltage = PinInputVoltage.None;
						}
					}
					else {
						// Undriven pins, including pin 1 as set above, read at the bank input
						// level and carry no slew.
						m_pins[i].InputVoltage = PinInputVoltage.Use_Bank_Input;
						m_pins[i].Slew = SlewRate.None;
					}

					// Every TDI-type pin is given the default TMS and TCK drivers so that
					// CheckPinMap finds matching TMS and TCK pins.
					if(PinUsageExtensions.IsTdiPin(m_pins[i].Usage)) {
						m_pins[i].TdiTmsDriver = TdiTmsDriver.Tms;
						m_pins[i].TdiTckDriver = TdiTckDriver.Tck;
					}
				}
			}

			//clean up pio pins
			foreach(var pio in PioPins) {
				// PIO entries hold their own pin description, separate from m_pins, so they are
				// adjusted here in the same way.
				if(pio.Pin.Strength == DriveStrength.High || pio.Pin.Strength == DriveStrength.Low) {
					pio.Pin.Strength = DriveStrength.Term100R;
				}

				pio.Pin.Slew = SlewRate.Medium; //setting to "medium" as "off" is no longer available
				pio.Pin.InputVoltage = PinInputVoltage.Use_Bank_Input;
			}
		}

		/// <summary>
		/// Rewrites a copied map for the layout where IsXJLink2 is false. Each pin is either kept
		/// with reduced settings or reset to an input; then pins 1, 2, 4, 10 and 20 are forced to
		/// their fixed roles, and SWD and the oscillator frequency are cleared. Each setting that
		/// had to change without an exact equivalent adds a message.
		/// </summary>
		private void ConvertPinsToXJLink1(List<string> conversionErrors) {
			for(var i = 0; i < m_pins.Length; i++) {
				// if supported on xjl1 or is a soft gnd pin (will be converted to a GND pin)
				if(m_pins[i].Usage.SupportsXJLink1() || m_pins[i].Usage == PinUsage.SoftGround) {
					// A soft ground becomes a strongly driven GND; the continue below also skips
					// the forced-ground block for indices 3 and 19, which is harmless because the
					// pin is already GND with High strength.
					if(m_pins[i].Usage == PinUsage.SoftGround) {
						m_pins[i].Usage = PinUsage.GND;
						m_pins[i].Strength = DriveStrength.High;
						m_pins[i].Slew = SlewRate.None;
						m_pins[i].InputVoltage = PinInputVoltage.None;
						m_pins[i].TdiTmsDriver = TdiTmsDriver.None;
						m_pins[i].TdiTckDriver = TdiTckDriver.None;
						continue;
					}

					// Only the default drivers (Tms and Tck) or no driver at all have an
					// equivalent here; any other driver is reported, and then replaced a few lines
					// below.
					if(m_pins[i].Usage == PinUsage.TDI) {
						if(m_pins[i].TdiTmsDriver != TdiTmsDriver.None && m_pins[i].TdiTmsDriver != TdiTmsDriver.Tms ||
						   m_pins[i].TdiTckDriver != TdiTckDriver.None && m_pins[i].TdiTckDriver != TdiTckDriver.Tck) {
							conversionErrors.Add($"Incompatible TDI driver {m_pins[i].TdiTmsDriver} used on pin{i + 1}");
						}
					}

					// Term100R becomes Low without a message; any other strength that is not None
					// also becomes Low but is reported.
					if(m_pins[i].Strength == DriveStrength.Term100R) {
						m_pins[i].Strength = DriveStrength.Low; //100 ohm termination not available on xjl1; low it is
					}
					else if(m_pins[i].Strength != DriveStrength.None) {
						m_pins[i].Strength = DriveStrength.Low;
						conversionErrors.Add($"Incompatible drive strength used on pin {i + 1}");
					}

					if(m_pins[i].Slew != SlewRate.Medium && m_pins[i].Slew != SlewRate.None) {
						conversionErrors.Add($"Non-default slew rate used on pin {i + 1}");
					}

					if(m_pins[i].InputVoltage != PinInputVoltage.Use_Bank_Input && m_pins[i].InputVoltage != PinInputVoltage.None) {
						conversionErrors.Add($"Input voltage set on pin {i + 1}");
					}

					// Slew and input voltage have no setting on this layout, so both are cleared
					// once any non-default value has been reported.
					m_pins[i].Slew = SlewRate.None;
					m_pins[i].InputVoltage = PinInputVoltage.None;
				}
				else {
					// not supported, fall back to input
					m_pins[i].Usage = PinUsage.Input;
					m_pins[i].InputVoltage = PinInputVoltage.None;
					m_pins[i].Slew = SlewRate.None;
					m_pins[i].Strength = DriveStrength.None;
					conversionErrors.Add($"Pin type for pin {i + 1} is incompatible");
				}

				// Runs for kept and reset pins alike, so after this loop only TDI pins carry
				// drivers, and those are always Tms and Tck.
				if(m_pins[i].Usage == PinUsage.TDI) {
					m_pins[i].TdiTmsDriver = TdiTmsDriver.Tms;
					m_pins[i].TdiTckDriver = TdiTckDriver.Tck;
				}
				else {
					m_pins[i].TdiTmsDriver = TdiTmsDriver.None;
					m_pins[i].TdiTckDriver = TdiTckDriver.None;
				}

				// making sure soft gnd 1 & 2 are set as GND
				if(i == 3 || i == 19) {
					// Reaching this line means pin 4 was not a soft ground (soft grounds take the
					// continue above); pin 20 is forced without a message.
					if(i == 3 && m_pins[i].Usage != PinUsage.SoftGround) {
						conversionErrors.Add("Pin 4 is not configured as a ground pin");
					}

					SetPin(i, PinUsage.GND,
							DriveStrength.High, SlewRate.None, PinInputVoltage.None,
							TdiTmsDriver.None, TdiTckDriver.None);
				}
			}

			// making sure pio pins don't have the features used on xjl2
			foreach(var pio in PioPins) {
				// Any PIO strength other than None ends up Low.
				if(pio.Pin.Strength == DriveStrength.Term100R) {
					pio.Pin.Strength = DriveStrength.Low;
				}
				else if(pio.Pin.Strength != DriveStrength.None) {
					pio.Pin.Strength = DriveStrength.Low;
				}

				pio.Pin.Slew = SlewRate.None;
				pio.Pin.InputVoltage = PinInputVoltage.None;
			}

			// pin 1 & 2 are fixed on xjl1, assuming the check run before have passed
			if(m_pins[0].Usage != PinUsage.VCC && m_pins[0].Usage != PinUsage.VCC_UNRESERVE && m_pins[0].Usage != PinUsage.Input) {
				conversionErrors.Add("Pin 1 not set as power or input");
			}

			// Pin 1 may start as VCC, VCC_UNRESERVE or Input without a message; anything else is
			// reported, and then the pin is overwritten with VCC in every case.
			SetPin(0, PinUsage.VCC,
					DriveStrength.Low, SlewRate.None, PinInputVoltage.None,
					TdiTmsDriver.None, TdiTckDriver.None);

			if(m_pins[1].Usage != PinUsage.Input) {
				conversionErrors.Add("Pin 2 not set as input");
			}

			SetPin(1, PinUsage.Input,
					DriveStrength.None, SlewRate.None, PinInputVoltage.None,
					TdiTmsDriver.None, TdiTckDriver.None);

			// pin 10 is fixed on xjl1, assuming the check run before have passed
			SetPin(9, PinUsage.GND,
					DriveStrength.High, SlewRate.None, PinInputVoltage.None,
					TdiTmsDriver.None, TdiTckDriver.None);

			// swd pins
			SwdClk = -1;
			SwdIo = -1;

			// Zero is the only value GetPllFrequencyRange allows when IsXJLink2 is false.
			InitialSigGenFrequency = 0;
		}

		/// <summary>
		/// Maps drive strengths onto Term100R or None and resets slew and input voltage to their
		/// defaults, reporting each change. LED pins keep their slew and input voltage, and soft
		/// grounds keep their input voltage. PIO entries are reset without any message.
		/// </summary>
		private void ClearAdvancedPinsSettings(List<string> conversionErrors) {
			for(var i = 0; i < m_pins.Length; i++) {
				// For example, Term50R becomes Term100R and adds "Incompatible drive strength used
				// on pin N".
				if(m_pins[i].Strength != DriveStrength.Term100R && m_pins[i].Strength != DriveStrength.None) {
					m_pins[i].Strength = DriveStrength.Term100R;
					conversionErrors.Add($"Incompatible drive strength used on pin {i + 1}");
				}

				// check slew and input rate compatibility
				if(m_pins[i].Usage != PinUsage.LedRunning && m_pins[i].Usage != PinUsage.LedPass &&
						m_pins[i].Usage != PinUsage.LedFail) {
					// Only Medium and None count as default slew; anything else is reported and
					// set to Medium.
					if(m_pins[i].Slew != SlewRate.Medium && m_pins[i].Slew != SlewRate.None) {
						conversionErrors.Add($"Non-default slew rate used on pin {i + 1}");
						m_pins[i].Slew = SlewRate.Medium;
					}

					// Soft grounds are left out so that the 1.2 V input they need survives.
					if(m_pins[i].Usage != PinUsage.SoftGround && m_pins[i].InputVoltage != PinInputVoltage.Use_Bank_Input &&
							m_pins[i].InputVoltage != PinInputVoltage.None) {
						conversionErrors.Add($"Input voltage set on pin {i + 1}");
						m_pins[i].InputVoltage = PinInputVoltage.Use_Bank_Input;
					}
				}
			}

			// PIO entries are reset unconditionally, so no message reveals that their settings
			// changed.
			foreach(var pio in PioPins) {
				pio.Pin.Strength = DriveStrength.Term100R;
				pio.Pin.Slew = SlewRate.Medium;
				pio.Pin.InputVoltage = PinInputVoltage.Use_Bank_Input;
			}
		}

		public static readonly string SpecialPinNamePower = "Power";

		public static readonly string SpecialPinNameNotConnected = "Not Connected";

		public static readonly string SpecialPinNameHardGnd = "Hard GND";

		/// <summary>
		/// Keyed by zero-based index; the trailing comments give the one-based pin number, so key 3
		/// is pin 4.
		/// </summary>
		private static Dictionary<uint, string> m_xjLink1SpecialPinNames { get; } =
			new Dictionary<uint, string>
			{
				{0, SpecialPinNamePower}, //1
				{1, SpecialPinNameNotConnected}, //2
				{3, SpecialPinNameHardGnd}, //4
				{19, SpecialPinNameHardGnd}, //20
			};

		private static Dictionary<uint, string> m_xjLink2SpecialPinNames { get; } =
			new Dictionary<uint, string>
			{
				{9, SpecialPinNameHardGnd}, //10
				{19, SpecialPinNameHardGnd}, //20
			};

		/// <summary>
		/// One entry for each of the four TAP levels, in level order; TdoPins, TckPins and TmsPins
		/// follow the same order.
		/// </summary>
		public static readonly PinUsage[] TdiPins =
			new[]
			{
				PinUsage.TDI, PinUsage.TDI2, PinUsage.TDI3, PinUsage.TDI4
			};

		public static readonly PinUsage[] TdoPins =
			new[]
			{
				PinUsage.TDO, PinUsage.TDO2, PinUsage.TDO3, PinUsage.TDO4
			};

		public static readonly PinUsage[] TckPins =
			new[]
			{
				PinUsage.TCK, PinUsage.TCKb, PinUsage.TCKc, PinUsage.TCKd
			};

		public static readonly PinUsage[] TmsPins =
			new[]
			{
				PinUsage.TMS, PinUsage.TMSb, PinUsage.TMSc, PinUsage.TMSd
			};

		/// <summary>
		/// Chooses the table that matches the current layout.
		/// </summary>
		public Dictionary<uint, string> SpecialPinNames => IsXJLink2 ? m_xjLink2SpecialPinNames : m_xjLink1SpecialPinNames;

		/// <summary>
		/// The getter returns the first pin holding this usage, or null if none does; the setter
		/// ignores null, and an invalid pin is logged to the parse errors instead of being applied.
		/// The properties below behave the same way for their own usages.
		/// </summary>
		public PinDescription TDI {
			get => GetPin(PinUsage.TDI);
			set => SetPin(value, PinUsage.TDI);
		}

		public PinDescription TDO {
			get => GetPin(PinUsage.TDO);
			set => SetPin(value, PinUsage.TDO);
		}

		public PinDescription TDI2 {
			get => GetPin(PinUsage.TDI2);
			set => SetPin(value, PinUsage.TDI2);
		}

		public PinDescription TDO2 {
			get => GetPin(PinUsage.TDO2);
			set => SetPin(value, PinUsage.TDO2);
		}

		public PinDescription TDI3 {
			get => GetPin(PinUsage.TDI3);
			set => SetPin(value, PinUsage.TDI3);
		}

		public PinDescription TDO3 {
			get => GetPin(PinUsage.TDO3);
			set => SetPin(value, PinUsage.TDO3);
		}

		public PinDescription TDI4 {
			get => GetPin(PinUsage.TDI4);
			set => SetPin(value, PinUsage.TDI4);
		}

		public PinDescription TDO4 {
			get => GetPin(PinUsage.TDO4);
			set => SetPin(value, PinUsage.TDO4);
		}

		/// <summary>
		/// Maps an input logic level to its switching threshold, both in millivolts; each threshold
		/// is half the level (3300 gives 1500, 1200 gives 600). Only these five levels are accepted
		/// as logic levels.
		/// </summary>
		private static readonly Dictionary<int, int> m_thresholds =
			new Dictionary<int, int>
			{
				{3300, 1500},
				{2500, 1200},
				{1800, 900},
				{1500, 750},
				{1200, 600}
			};

		/// <summary>
		/// Zero-based indices: pins 2, 4 and 20 when IsXJLink2 is false, pins 10 and 20 when it is
		/// true. A new array is built on each access.
		/// </summary>
		private static uint[] m_xjLink1AllFixedPinIndices => new uint [] { 1, 3, 19 };

		private static uint[] m_xjLink2AllFixedPinIndices => new uint[] { 9, 19 };

		public bool IsFixedPin(uint pinIndex) => IsFixedPin(pinIndex, IsXJLink2);

		/// <summary>
		/// Takes a zero-based index, so IsFixedPin(9, true) is true for pin 10.
		/// </summary>
		public static bool IsFixedPin(uint pinIndex, bool isXJLink2) =>
				(isXJLink2 ? m_xjLink2AllFixedPinIndices : m_xjLink1AllFixedPinIndices).Contains(pinIndex);

		public bool IsUncontrollablePin(uint pinIndex) => IsUncontrollablePin(pinIndex, IsXJLink2);

		/// <summary>
		/// The same as IsFixedPin except that, when IsXJLink2 is false, index 0 (pin 1) also
		/// counts; for example, IsUncontrollablePin(0, false) is true while IsFixedPin(0, false) is
		/// false.
		/// </summary>
		public static bool IsUncontrollablePin(uint pinIndex, bool isXJLink2) =>
				(isXJLink2 ?
						m_xjLink2AllFixedPinIndices :
						m_xjLink1AllFixedPinIndices.Union(new[] { 0U })) // pin 1 is not controllable on xjl1 as well
				.Contains(pinIndex);

		/// <summary>
		/// When isXjLink2 is false, both bounds are zero, so the only frequency in range is 0.
		/// </summary>
		public static (Frequency min, Frequency max) GetPllFrequencyRange(bool isXjLink2) =>
				isXjLink2
						? (Frequency.Zero, Frequency.MaxTck)
						: (Frequency.Zero, Frequency.Zero); // can't set frequency greater than 0 on xjlink1

		/// <summary>
		/// True if any pin uses a TMS or TCK usage beyond the first (the b, c and d variants); such
		/// a map is reported as needing the TdiDriver compatibility level.
		/// </summary>
		private bool HoldsExtraTmsTckPins() {
			for(var i = 0; i < m_pins.Length; i++) {
				if(m_pins[i].Usage == PinUsage.TMSb || m_pins[i].Usage == PinUsage.TMSc ||
					   m_pins[i].Usage == PinUsage.TMSd || m_pins[i].Usage == PinUsage.TCKb ||
					   m_pins[i].Usage == PinUsage.TCKc || m_pins[i].Usage == PinUsage.TCKd) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True as soon as one TDI-type pin has either driver set to anything other than None.
		/// </summary>
		private bool HoldsTdiDrivers() {
			for(var i = 0; i < m_pins.Length; i++) {
				if(m_pins[i].Usage.IsTdiPin()) {
					if(m_pins[i].TdiTmsDriver != TdiTmsDriver.None || m_pins[i].TdiTckDriver != TdiTckDriver.None) {
						return true;
					}
				}
			}

			return false;
		}

		public ConnectorPin[] Pins => m_pins;

		/// <summary>
		/// Setting this to true frees pin 1 of any PIO entry and then makes it an undriven input
		/// when IsXJLink2 is true, or a fresh VCC pin with Low strength when it is false. Setting
		/// it to false only clears the flag and leaves pin 1 as it is.
		/// </summary>
		public bool PowerPin1FromUSB {
			get => m_powerPin1FromUSB;
			set {
				m_powerPin1FromUSB = value;
				if(value) {
					RemovePioPin(Power_Pin1_Index + 1);
					if(IsXJLink2) {
						m_pins[0].Usage = PinUsage.Input;
						m_pins[0].InputVoltage = PinInputVoltage.Use_Bank_Input;
						m_pins[0].Strength = DriveStrength.None;
						m_pins[0].Slew = SlewRate.None;
					}
					else {
						// Replaces the whole pin object, so any settings it held before are
						// discarded.
						m_pins[0] = new ConnectorPin(PinUsage.VCC, DriveStrength.Low);
					}
				}
			}
		}

		/// <summary>
		/// Setting this to true frees pin 11 and turns it into an undriven input; this throws when
		/// IsXJLink2 is false, so set IsXJLink2 before this property. Setting it to false only
		/// clears the flag.
		/// </summary>
		public bool PowerPin11FromUSB {
			get => m_powerPin11FromUSB;
			set {
				m_powerPin11FromUSB = value;

				// xjlink2 only
				if(value) {
					RemovePioPin(Power_Pin11_Index + 1);
					if(IsXJLink2) {
						m_pins[10].Usage = PinUsage.Input;
						m_pins[10].InputVoltage = PinInputVoltage.Use_Bank_Input;
						m_pins[10].Strength = DriveStrength.None;
						m_pins[10].Slew = SlewRate.None;
					}
					else {
						throw new InvalidOperationException("Cannot drive power from pin 11 on an original XJLink");
					}
				}
			}
		}

		/// <summary>
		/// A plain flag: changing it rewrites no pins, so switching layouts should go through
		/// Convert, which reshapes the pins.
		/// </summary>
		[ProtoMember(13)]
		public bool IsXJLink2 { get; set; }

		// value of -1 indicates unset
		[ProtoMember(14), DefaultValue(-1)]
		public int SwdClk { get; set; }

		// value of -1 indicates unset
		[ProtoMember(15), DefaultValue(-1)]
		public int SwdIo { get; set; }

		/// <summary>
		/// Frequency in Hz for the oscillator output; CheckPinMap requires it to be in the
		/// GetPllFrequencyRange bounds, and ConvertPinsToXJLink1 sets it to 0.
		/// </summary>
		[ProtoMember(16)]
		public uint InitialSigGenFrequency { get; set; }

		/// <summary>
		/// Setting a level first moves each bank pin's drive to one the new voltage supports. Then,
		/// only while a custom threshold is in use, it lowers that threshold to the new level. For
		/// example, with the logic level at -1 and the threshold at 1500, setting 1200 also sets
		/// the threshold to 1200.
		/// </summary>
		public int OutputVoltageBank1 {
			get => m_outputVoltageLogicBank1;
			set {
				m_outputVoltageLogicBank1 = value;
				// Runs before the threshold check because it depends only on the new output level.
				UpdateDriveStrengthsOnBank(isBank1: true);

				// making sure the input threshold voltage is always equal or lower
				// than the output voltage level
				if(InputVoltageLogicBank1 == BankVoltageLogicNotSet &&
						InputVoltageThresholdBank1 > OutputVoltageBank1) {
					InputVoltageThresholdBank1 = OutputVoltageBank1;
				}
			}
		}

		public int OutputVoltageBank2 {
			get => m_outputVoltageLogicBank2;
			set {
				m_outputVoltageLogicBank2 = value;
				UpdateDriveStrengthsOnBank(isBank1: false);

				// making sure the input threshold voltage is always equal or lower
				// than the output voltage level
				if(InputVoltageLogicBank2 == BankVoltageLogicNotSet &&
						InputVoltageThresholdBank2 > OutputVoltageBank2) {
					InputVoltageThresholdBank2 = OutputVoltageBank2;
				}
			}
		}

		/// <summary>
		/// Setting a level also replaces the threshold with its value from the table, so 2500 gives
		/// a threshold of 1200. The value must be one of the five table keys; anything else,
		/// including BankVoltageLogicNotSet, throws ArgumentException after the level has already
		/// been stored.
		/// </summary>
		public int InputVoltageLogicBank1 {
			get => m_inputVoltageLogicBank1;
			set {
				m_inputVoltageLogicBank1 = value;
				m_inputVoltageThresholdBank1 = InputThresholdFromLogic(value);
			}
		}

		public int InputVoltageLogicBank2 {
			get => m_inputVoltageLogicBank2;
			set {
				m_inputVoltageLogicBank2 = value;
				m_inputVoltageThresholdBank2 = InputThresholdFromLogic(value);
			}
		}

		/// <summary>
		/// Setting a threshold directly marks the logic level as not set, so a later
		/// OutputVoltageBank1 change can clamp it; the two values are never both table-derived and
		/// custom at once.
		/// </summary>
		public int InputVoltageThresholdBank1 {
			get => m_inputVoltageThresholdBank1;
			set {
				m_inputVoltageThresholdBank1 = value;
				m_inputVoltageLogicBank1 = BankVoltageLogicNotSet;
			}
		}

		public int InputVoltageThresholdBank2 {
			get => m_inputVoltageThresholdBank2;
			set {
				m_inputVoltageThresholdBank2 = value;
				m_inputVoltageLogicBank2 = BankVoltageLogicNotSet;
			}
		}

		public PioPinCollection PioPins => m_pioPins;

		public StringKeyCollection<ExternalHardwarePin> ExternalPins => m_externalPins;

		/// <summary>
		/// The highest compatibility level among those that EnumerateCompatVersionsInfo reports for
		/// this map.
		/// </summary>
		public PinmapCompatVersion CompatVersion =>
				EnumerateCompatVersionsInfo().Max<PinmapCompatVersion>();

		// tests to see which tap definitions are used [Level 1, Level 2, Level 3, Level 4]
		public List<bool> TapsDefined {
			get
			{
				// One flag for each TAP level, in order: the flag is set when either the TDI or
				// the TDO pin of that level is present, even if its partner is missing.
				var taps = new List<bool>
				{
					false,
					false,
					false,
					false
				};

				for(var i = 0; i < PinCount; i++) {
					switch(m_pins[i].Usage) {
						case PinUsage.TDO:
						case PinUsage.TDI:
							taps[0] = true;
							break;
						case PinUsage.TDO2:
						case PinUsage.TDI2:
							taps[1] = true;
							break;
						case PinUsage.TDO3:
						case PinUsage.TDI3:
							taps[2] = true;
							break;
						case PinUsage.TDO4:
						case PinUsage.TDI4:
							taps[3] = true;
							break;
					}
				}

				return taps;
			}
		}

		/// <summary>
		/// Both SWD indices must be assigned; CheckPinMap reports the case where only one of them
		/// is.
		/// </summary>
		public bool IsSwdDefined => SwdClk >= 0 && SwdIo >= 0;

		/// <summary>
		/// The setter replaces null with an empty collection and points the collection back at this
		/// map, so code reading Sequences never sees null once a constructor has run.
		/// </summary>
		public SequenceCollection Sequences {
			get => m_sequences;
			set {
				m_sequences = value ?? new SequenceCollection();
				m_sequences.PinMap = this;
			}
		}

		/// <summary>
		/// A read-only view over the live list, so errors added later also appear in it.
		/// </summary>
		public ReadOnlyCollection<Error> ParseErrors => m_parseErrors.AsReadOnly();

		public bool IsValid => m_parseErrors.Count == 0;

		/// <summary>
		/// Whether this pinmap is the 'Safe Pinmap'.
		/// </summary>
		public bool IsSafePinmap {
			get
			{
				// Builds the map the factory gives for PinMappingType.Safe on the same layout,
				// with no USB power, and compares it using IsSameDefinition; any USB power setting
				// therefore makes this false.
				var safePinmap = PinmapFactory.Create(PinMappingType.Safe, IsXJLink2, PowerFromUsb.Neither);
				return Equals(safePinmap);
			}
		}

		#region Constructors

		/// <summary>
		/// Every other constructor chains here to create the PIO collection and set both SWD
		/// indices to -1 (unset); m_pins is still null at this point.
		/// </summary>
		private PinMapping()
		{
			m_pioPins = new PioPinCollection(this);

			// default swd defs
			SwdIo = -1;
			SwdClk = -1;
		}

		// used for default pinmap
		public PinMapping(bool isXJLink2)
				: this(PowerFromUsb.Neither, null, null, isXJLink2) {
			// Runs the factory setup a second time after the chained constructor has already run
			// it once.
			SetupPins();
		}

		// used on load of previous version XJLink projects
		public PinMapping(PinMapping other)
				: this(GetPowerPins(other.PowerPin1FromUSB, other.PowerPin11FromUSB),
						other.PioPins,
						other.ExternalPins,
						other.IsXJLink2) {
			SwdClk = other.SwdClk;
			SwdIo = other.SwdIo;
			InitialSigGenFrequency = other.InitialSigGenFrequency;

			// Pin settings are taken straight from the source after construction, replacing
			// whatever the chained constructor and the power setters left behind.
			other.Pins.CopyTo(m_pins, 0);
			Sequences = other.Sequences == null
					? new SequenceCollection()
					: other.Sequences.Clone();

			m_outputVoltageLogicBank1 = other.OutputVoltageBank1;
			m_outputVoltageLogicBank2 = other.OutputVoltageBank2;

			// This is important; It may be true that the logic level voltages are set, in
			// which case the threshold voltages will be at their preset state, if we copy the
			// threshold voltages first instead of the states themselves the state will get reset
			// to non-preset vs. this is the better way to do it anyways but for previous version
			// compatibility on projects it is cleaner like this:

			// bank 1;
			if(other.InputVoltageLogicBank1 != BankVoltageLogicNotSet) {
				// Setting the logic level recomputes the threshold, while setting the threshold
				// marks the level as not set. For example, a source with level -1 and threshold
				// 1000 gets that threshold back and keeps level -1, and a source with level 2500
				// gets its threshold recomputed as 1200.
				InputVoltageLogicBank1 = other.InputVoltageLogicBank1;
			}
			else {
				InputVoltageThresholdBank1 = other.InputVoltageThresholdBank1;
			}

			// bank 2;
			if(other.InputVoltageLogicBank2 != BankVoltageLogicNotSet) {
				InputVoltageLogicBank2 = other.InputVoltageLogicBank2;
			}
			else {
				InputVoltageThresholdBank2 = other.InputVoltageThresholdBank2;
			}
		}

		/// <summary>
		/// Used only by the Convert and ClearAdvancedSettings methods. The chained constructor runs
		/// under the source layout so that PIO verification and the power setters behave as they
		/// did in the source. Bank voltages are not copied and stay at their defaults.
		/// </summary>
		private PinMapping(PinMapping other, bool isXJLink2, bool powerPin11FromUsb)
				: this(GetPowerPins(other.PowerPin1FromUSB, other.PowerPin11FromUSB),
						other.PioPins,
						other.ExternalPins,
						other.IsXJLink2) {
			// used during Convert* functions

			IsXJLink2 = isXJLink2;
			// Assigned after IsXJLink2 is switched, so a true value here would throw once the
			// target layout is the one where IsXJLink2 is false; the callers pass false in that
			// case.
			PowerPin11FromUSB = powerPin11FromUsb;
			SwdClk = other.SwdClk;
			SwdIo = other.SwdIo;
			InitialSigGenFrequency = other.InitialSigGenFrequency;

			other.Pins.CopyTo(m_pins, 0);
			Sequences = other.Sequences == null
					? new SequenceCollection()
					: other.Sequences.Clone();
		}

		/// <summary>
		/// Order matters: m_pins and IsXJLink2 must be in place before AddPioPin runs VerifyPin and
		/// before the power setters index pins. PIO pins are copied, so the caller's objects are
		/// never shared with this map. Each PIO or external pin that fails verification is left out
		/// and logged as a parse error.
		/// </summary>
		public PinMapping(PowerFromUsb powerPins, IEnumerable<PioPin> pioPins,
				IEnumerable<ExternalHardwarePin> externalPins, bool isXJLink2)
				: this() {
			// Creating the array is the first step because everything after it indexes into it.
			m_pins = new ConnectorPin[PinCount]; // very first thing initialized
			IsXJLink2 = isXJLink2;

			if(pioPins != null) {
				foreach(var p in pioPins) {
					AddPioPin(new PioPin(p));
				}
			}

			if(externalPins != null) {
				AddExternalPins(externalPins);
			}

			// Assigned before the power flags are set, so the Sequences property is never null
			// from this point on.
			Sequences = new SequenceCollection();

			// set up default pins;
			PowerPin1FromUSB = (powerPins & PowerFromUsb.Pin1) != 0;
			PowerPin11FromUSB = (powerPins & PowerFromUsb.Pin11) != 0;

			// Writes the backing fields directly, which skips the drive-strength update and the
			// threshold clamping that the property setters would do.
			SetDefaultBankVoltageSettings();
			SetupPins();
		}

		/// <summary>
		/// Writes the factory's default pin layout for the current IsXJLink2 value into m_pins.
		/// </summary>
		private void SetupPins() {
			PinmapFactory.CopySafePinmap(m_pins, IsXJLink2);
		}

		#endregion

		/// <summary>
		/// Keeps only the TDI and TDO pins of one TAP level and turns the TDI and TDO pins of the
		/// other levels into undriven inputs, leaving TCK, TMS and all other pins alone. For
		/// example, tapNumber 2 resets the TDI, TDO, TDI3, TDO3, TDI4 and TDO4 pins; a number
		/// outside 1 to 4 resets the TDI and TDO pins of all four levels.
		/// </summary>
		public void IsolatePinMapTap(int tapNumber) {
			for(var i = 0; i < PinCount; i++) {
				var pinIsNotUsedInThisMinimisedTap = false;

				if(tapNumber != 1) {
					if(m_pins[i].Usage == PinUsage.TDI || m_pins[i].Usage == PinUsage.TDO) {
						pinIsNotUsedInThisMinimisedTap = true;
					}
				}

				if(tapNumber != 2) {
					if(m_pins[i].Usage == PinUsage.TDI2 || m_pins[i].Usage == PinUsage.TDO2) {
						pinIsNotUsedInThisMinimisedTap = true;
					}
				}

				if(tapNumber != 3) {
					if(m_pins[i].Usage == PinUsage.TDI3 || m_pins[i].Usage == PinUsage.TDO3) {
						pinIsNotUsedInThisMinimisedTap = true;
					}
				}

				if(tapNumber != 4) {
					if(m_pins[i].Usage == PinUsage.TDI4 || m_pins[i].Usage == PinUsage.TDO4) {
						pinIsNotUsedInThisMinimisedTap = true;
					}
				}

				if(pinIsNotUsedInThisMinimisedTap) {
					m_pins[i].Usage = PinUsage.Input;
					m_pins[i].InputVoltage = PinInputVoltage.Use_Bank_Input;
					m_pins[i].Strength = DriveStrength.None;
					m_pins[i].Slew = SlewRate.None;
					m_pins[i].TdiTmsDriver = TdiTmsDriver.None;
					m_pins[i].TdiTckDriver = TdiTckDriver.None;
				}
			}
		}

		/// <summary>
		/// Adding any error makes IsValid false for the rest of this object's life, since nothing
		/// in this class removes errors.
		/// </summary>
		public void AddParseError(Error e) {
			m_parseErrors.Add(e);
		}

		public void AddParseErrors(IEnumerable<Error> errors) {
			m_parseErrors.AddRange(errors);
		}

		// returns true if the pin mapping was written, and false if it is not valid
		public bool WriteToFile(string filename) {
			// Nothing is written when any parse error has been recorded.
			if(!IsValid) {
				return false;
			}

			var writer = new PinmapWriter(this);
			writer.Write(filename);
			return true;
		}

		public bool WriteToFile(string directory, string filename) =>
				WriteToFile(Path.Combine(directory, filename));

		/// <summary>
		/// Always yields Base first and then one entry for each feature that needs a newer level;
		/// the same level may appear more than once, with different reasons. The checks that depend
		/// on the layout run only when IsXJLink2 is true, and the result is evaluated lazily.
		/// </summary>
		public IEnumerable<CompatVersionInfo<PinmapCompatVersion>> EnumerateCompatVersionsInfo() {
			yield return PinmapCompatVersion.Base.ToInfo();

			if(IsXJLink2) {
				if(HoldsTdiDrivers() || HoldsExtraTmsTckPins()) {
					yield return PinmapCompatVersion.TdiDriver.ToInfo("The pin mapping uses additional TCK or TMS pins");
				}

				if(Sequences.Any(seq => seq.ContainsDynamicStep) || Sequences.SubchainResets.Count > 0 ||
						Sequences.Any(seq => seq.ContainsProfileStep)) {
					yield return PinmapCompatVersion.TdiDriver.ToInfo("The project has dynamic chain sequences defined");
				}

				// The returned map is not used: any conversion message at all, even a warning,
				// marks the map as needing the XJLink2Mapping level.
				var pinmap = ConvertToXJLink1(out var conversionErrors);
				if(conversionErrors.Count > 0) {
					yield return PinmapCompatVersion.XJLink2Mapping.ToInfo();
				}
			}

			if(ExternalPins.Any()) {
				yield return PinmapCompatVersion.ExternalPins.ToInfo();
			}

			// Deferred query, so the Select below runs the Where filter again over the sequences.
			var seqs = Sequences.Where(s => s.ContainsSafeBitstreamStep);

			if(seqs.Any()) {
				yield return PinmapCompatVersion.SafeStepAndSwdPinsAndOscOutput.ToInfo(
						"One or more sequences contain the Safe Bitstream step",
						seqs.Select(s => $"Sequence '{s.Name}'"));
			}

			if(FindPinUsage(PinUsage.SIG_GEN).Any()) {
				yield return PinmapCompatVersion.SafeStepAndSwdPinsAndOscOutput.ToInfo(
						"The pin mapping has an Oscillator Output pin assigned");
			}

			if(IsSwdDefined) {
				yield return PinmapCompatVersion.SafeStepAndSwdPinsAndOscOutput.ToInfo(
						"The pin mapping has SWD pins assigned");
			}
		}

		#region Methods

		/// <summary>
		/// PIO pins count as inputs and, through IsOutputPin, as outputs too; RTCK and the TDO and
		/// TDI usages count as inputs here, while TCK and TMS do not.
		/// </summary>
		public static bool IsInputPin(PinUsage usage) {
			return usage == PinUsage.Input || usage == PinUsage.VCC || usage == PinUsage.GND ||
					usage == PinUsage.TDO || usage == PinUsage.TDI ||
					usage == PinUsage.TDO2 || usage == PinUsage.TDI2 ||
					usage == PinUsage.TDO3 || usage == PinUsage.TDI3 ||
					usage == PinUsage.TDO4 || usage == PinUsage.TDI4 ||
					usage == PinUsage.PIO || usage == PinUsage.RTCK;
		}

		/// <summary>
		/// Everything that is not an input counts as an output, so TCK gives true, GND gives false
		/// and PIO gives true.
		/// </summary>
		public static bool IsOutputPin(PinUsage usage) {
			return !IsInputPin(usage) || usage == PinUsage.PIO;
		}

		/// <summary>
		/// SwdClk and SwdIo are zero-based indices into m_pins, so a value of 0 refers to pin 1.
		/// </summary>
		public bool IsSwdOnTapPins() {
			if(SwdClk > -1) {
				if(m_pins[SwdClk].Usage.IsJtagPin())
					return true;
			}

			if(SwdIo > -1) {
				if(m_pins[SwdIo].Usage.IsJtagPin())
					return true;
			}

			return false;
		}

		/// <summary>
		/// Expects a zero-based index, the same form as SwdClk and SwdIo.
		/// </summary>
		public bool IsSwdPin(int pinIndex) {
			return SwdClk == pinIndex || SwdIo == pinIndex;
		}

		/// <summary>
		/// Writes the backing fields directly: both output levels and both input levels become
		/// 3300, and both thresholds become 1500 from the table.
		/// </summary>
		private void SetDefaultBankVoltageSettings() {
			m_outputVoltageLogicBank1 = DefaultBankVoltageOut;
			m_outputVoltageLogicBank2 = DefaultBankVoltageOut;

			m_inputVoltageLogicBank1 = DefaultBankVoltageIn;
			m_inputVoltageLogicBank2 = DefaultBankVoltageIn;

			m_inputVoltageThresholdBank1 = InputThresholdFromLogic(DefaultBankVoltageIn);
			m_inputVoltageThresholdBank2 = InputThresholdFromLogic(DefaultBankVoltageIn);
		}

		/// <summary>
		/// Replaces every drive strength that the bank's new output voltage does not offer. It
		/// walks the list from GetAvailableDrives in order and keeps the last entry that is not
		/// greater than the current strength, falling back to the first entry. Pins with strength
		/// None are left alone.
		/// </summary>
		private void UpdateDriveStrengthsOnBank(bool isBank1) {
			var bankVoltage = isBank1 ? m_outputVoltageLogicBank1 : m_outputVoltageLogicBank2;
			var availableDrives = GetAvailableDrives(bankVoltage);

			// The loop bound is exclusive, so the loop covers indices 0 to 8 for bank 1 and 10 to
			// 18 for bank 2.
			var startIndex = isBank1 ? 0 : 10;
			var endIndex = isBank1 ? 9 : 19;

			for(var i = startIndex; i < endIndex; ++i) {
				if(m_pins[i].Strength != DriveStrength.None && !availableDrives.Contains(m_pins[i].Strength)) {
					// Stays as the first list entry if even that entry compares greater than the
					// pin's current strength.
					var foundClosestValue = availableDrives[0];

					for(var j = 0; j < availableDrives.Count; ++j) {
						if(availableDrives[j] > m_pins[i].Strength)
							break;

						foundClosestValue = availableDrives[j];
					}

					m_pins[i].Strength = foundClosestValue;
				}
			}
		}

		/// <summary>
		/// Combines the two flags into the PowerFromUsb bit set, so both true gives Pin1 | Pin11
		/// and both false gives Neither.
		/// </summary>
		private static PowerFromUsb GetPowerPins(bool powerOnPin1, bool powerOnPin11) =>
				(powerOnPin1 ? PowerFromUsb.Pin1 : PowerFromUsb.Neither) |
				(powerOnPin11 ? PowerFromUsb.Pin11 : PowerFromUsb.Neither);

		#endregion

		#region PinDescription interface

		/// <summary>
		/// Returns a fresh description of the first pin with this usage, numbered from 1, or null
		/// if no pin has it; later pins with the same usage are never reported.
		/// </summary>
		private PinDescription GetPin(PinUsage usage) {
			uint i = 0;
			foreach(var p in m_pins) {
				if(p.Usage == usage) {
					return new PinDescription(i + 1, p.Strength, p.Slew, p.InputVoltage, p.TdiTmsDriver, p.TdiTckDriver);
				}

				i++;
			}

			return null;
		}

		/// <summary>
		/// Unlike AddPin, this does not remove a PIO entry already on the target pin.
		/// </summary>
		private void SetPin(PinDescription value, PinUsage usage) {
			if(value != null && VerifyPin(value, usage)) {
				m_pins[value.PinNum - 1].Usage = usage;
				m_pins[value.PinNum - 1].Strength = value.Strength;
				m_pins[value.PinNum - 1].Slew = value.Slew;
				m_pins[value.PinNum - 1].InputVoltage = value.InputVoltage;
				m_pins[value.PinNum - 1].TdiTmsDriver = value.TdiTmsDriver;
				m_pins[value.PinNum - 1].TdiTckDriver = value.TdiTckDriver;
			}
		}

		/// <summary>
		/// Writes all six settings with no verification and no PIO cleanup, which the conversion
		/// code relies on for fixed pins that VerifyPin would refuse.
		/// </summary>
		private void SetPin(int index, PinUsage usage, DriveStrength strength, SlewRate slew,
				PinInputVoltage voltage, TdiTmsDriver tms, TdiTckDriver tck) {
			m_pins[index].Usage = usage;
			m_pins[index].Strength = strength;
			m_pins[index].Slew = slew;
			m_pins[index].InputVoltage = voltage;
			m_pins[index].TdiTmsDriver = tms;
			m_pins[index].TdiTckDriver = tck;
		}

		#endregion

		#region Equals

		/// <summary>
		/// The same test as IsSameDefinition, also used by the object overload of Equals and by
		/// IsSafePinmap.
		/// </summary>
		public bool Equals(PinMapping other) => IsSameDefinition(other);

		/// <summary>
		/// Compares pins, power flags, layout, bank voltages and thresholds, SWD indices, the
		/// oscillator frequency and sequences, stopping at the first difference; PIO pins, external
		/// pins and parse errors are not part of the comparison.
		/// </summary>
		public bool IsSameDefinition(PinMapping other) {
			if(other == null) {
				return false;
			}

			for(int i = 0; i < PinCount; ++i) {
				if(m_pins[i] != other.m_pins[i]) {
					return false;
				}
			}

			if(PowerPin1FromUSB != other.PowerPin1FromUSB) {
				return false;
			}

			if(PowerPin11FromUSB != other.PowerPin11FromUSB) {
				return false;
			}

			if(IsXJLink2 != other.IsXJLink2) {
				return false;
			}

			if(OutputVoltageBank1 != other.OutputVoltageBank1) {
				return false;
			}

			if(OutputVoltageBank2 != other.OutputVoltageBank2) {
				return false;
			}

			if(InputVoltageThresholdBank1 != other.InputVoltageThresholdBank1) {
				return false;
			}

			if(InputVoltageThresholdBank2 != other.InputVoltageThresholdBank2) {
				return false;
			}

			if(InputVoltageLogicBank1 != other.InputVoltageLogicBank1) {
				return false;
			}

			if(InputVoltageLogicBank2 != other.InputVoltageLogicBank2) {
				return false;
			}

			if(SwdClk != other.SwdClk) {
				return false;
			}

			if(SwdIo != other.SwdIo) {
				return false;
			}

			if(InitialSigGenFrequency != other.InitialSigGenFrequency) {
				return false;
			}

			// Delegates to the sequence collection's own Equals.
			if(!m_sequences.Equals(other.m_sequences)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Lazily yields one readable line per differing field in the form "name: this -&gt;
		/// other", over the same fields that IsSameDefinition compares; differing sequences give a
		/// single summary line.
		/// </summary>
		public IEnumerable<string> Diff(PinMapping other) {
			if(IsXJLink2 != other.IsXJLink2) {
				yield return $"IsXJLink2: {IsXJLink2} -> {other.IsXJLink2}";
			}

			for(int i = 0; i < PinCount; ++i) {
				if(Pins[i] != other.Pins[i]) {
					yield return $"Pin {i + 1}: {Pins[i]} -> {other.Pins[i]}";
				}
			}

			if(PowerPin1FromUSB != other.PowerPin1FromUSB) {
				yield return $"Power on pin1: {PowerPin1FromUSB} -> {other.PowerPin1FromUSB}";
			}

			if(PowerPin11FromUSB != other.PowerPin11FromUSB) {
				yield return $"Power on pin11: {PowerPin11FromUSB} -> {other.PowerPin11FromUSB}";
			}

			if(OutputVoltageBank1 != other.OutputVoltageBank1) {
				yield return $"Bank1 output voltage: {OutputVoltageBank1} -> {other.OutputVoltageBank1}";
			}

			if(OutputVoltageBank2 != other.OutputVoltageBank2) {
				yield return $"Bank2 output voltage: {OutputVoltageBank2} -> {other.OutputVoltageBank2}";
			}

			if(InputVoltageThresholdBank1 != other.InputVoltageThresholdBank1) {
				yield return $"Bank1 input voltage threshold: {InputVoltageThresholdBank1} -> {other.InputVoltageThresholdBank1}";
			}

			if(InputVoltageThresholdBank2 != other.InputVoltageThresholdBank2) {
				yield return $"Bank2 input voltage threshold: {InputVoltageThresholdBank2} -> {other.InputVoltageThresholdBank2}";
			}

			if(InputVoltageLogicBank1 != other.InputVoltageLogicBank1) {
				yield return $"Bank1 input voltage logic: {InputVoltageLogicBank1} -> {other.InputVoltageLogicBank1}";
			}

			if(InputVoltageLogicBank2 != other.InputVoltageLogicBank2) {
				yield return $"Bank2 input voltage logic: {InputVoltageLogicBank2} -> {other.InputVoltageLogicBank2}";
			}

			if(SwdIo != other.SwdIo) {
				yield return $"SWDIO pin: {SwdIo} -> {other.SwdIo}";
			}

			if(SwdClk != other.SwdClk) {
				yield return $"SwdClk pin: {SwdClk} -> {other.SwdClk}";
			}

			if(InitialSigGenFrequency != other.InitialSigGenFrequency) {
				yield return $"Initial oscillator output frequency: {InitialSigGenFrequency} -> {other.InitialSigGenFrequency}";
			}

			if(!m_sequences.Equals(other.m_sequences)) {
				yield return "Sequences differ";
			}
		}

		/// <summary>
		/// Any object that is not a PinMapping becomes null after the cast, and so compares
		/// unequal.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as PinMapping);

		/// <summary>
		/// Built from the same stored fields that IsSameDefinition compares, plus every pin in
		/// index order.
		/// </summary>
		public override int GetHashCode()
		{
			HashCode hash = default;
			hash.Add(m_powerPin1FromUSB);
			hash.Add(m_powerPin11FromUSB);
			hash.Add(m_outputVoltageLogicBank1);
			hash.Add(m_outputVoltageLogicBank2);
			hash.Add(m_inputVoltageThresholdBank1);
			hash.Add(m_inputVoltageThresholdBank2);
			hash.Add(m_inputVoltageLogicBank1);
			hash.Add(m_inputVoltageLogicBank2);
			hash.Add(SwdIo);
			hash.Add(SwdClk);
			hash.Add(InitialSigGenFrequency);
			hash.Add(m_sequences);

			for(int i = 0; i < PinCount; i++) {
				hash.Add(m_pins[i]);
			}

			return hash.ToHashCode();
		}

		#endregion

		/// <summary>
		/// Starts from a fresh default map on the same layout, then copies each setting. The bank
		/// fields are assigned directly so that no setter clamps a threshold or resets a logic
		/// level. The power flags are assigned through their setters, so the current layout rule
		/// applies, and pins are overwritten afterwards anyway.
		/// </summary>
		public PinMapping Clone() {
			var pinmap = new PinMapping(IsXJLink2)
			{
				PowerPin1FromUSB = PowerPin1FromUSB,
				PowerPin11FromUSB = PowerPin11FromUSB,
				m_inputVoltageLogicBank1 = m_inputVoltageLogicBank1,
				m_inputVoltageLogicBank2 = m_inputVoltageLogicBank2,
				m_inputVoltageThresholdBank1 = m_inputVoltageThresholdBank1,
				m_inputVoltageThresholdBank2 = m_inputVoltageThresholdBank2,
				m_outputVoltageLogicBank1 = OutputVoltageBank1,
				m_outputVoltageLogicBank2 = OutputVoltageBank2,
				SwdClk = SwdClk,
				SwdIo = SwdIo,
				InitialSigGenFrequency = InitialSigGenFrequency
			};

			// Copies parse errors too, so an invalid map clones into an invalid map.
			pinmap.AddParseErrors(ParseErrors);

			// Runs after the initializer so that pin changes made by the power setters are
			// replaced with this map's own pins.
			for(int i = 0; i < m_pins.Length; i++) {
				pinmap.m_pins[i] = m_pins[i];
			}

			// The factory setup may have left PIO entries behind, so the collection is emptied
			// before copies are added directly, skipping VerifyPin.
			pinmap.PioPins.Clear();
			foreach(var p in m_pioPins) {
				pinmap.m_pioPins.Add(new PioPin(p));
			}

			pinmap.AddExternalPins(m_externalPins);

			if(m_sequences != null) {
				pinmap.Sequences = m_sequences.Clone();
			}

			return pinmap;
		}

		#region bank voltage stuff

		/// <summary>
		/// Looks the level up in m_thresholds, so 1800 gives 900; any level outside the five keys,
		/// such as 2000 or -1, throws ArgumentException.
		/// </summary>
		public static int InputThresholdFromLogic(int logicValue) {
			if(m_thresholds.TryGetValue(logicValue, out var value)) {
				return value;
			}

			throw new ArgumentException("Cannot find threshold value from this logic level");
		}

		/// <summary>
		/// True only for the five levels in the table; use this before assigning a logic level to
		/// avoid the throw.
		/// </summary>
		public static bool IsValidLogicLevel(int logicValue) => m_thresholds.TryGetValue(logicValue, out _);

		/// <summary>
		/// Picks the set of terminations by bank voltage band (up to 1300, 1600, 2100, 2900, or
		/// higher), listed in order. For example, 3300 gives Term68R, Term100R, Term160R, Term300R
		/// and TermNone; UpdateDriveStrengthsOnBank relies on that ordering.
		/// </summary>
		public static List<DriveStrength> GetAvailableDrives(int bankVoltage) {
			var list = new List<DriveStrength>();

			// value mix-up courtesy of Hardware:
			// low impedance = high strength
			if(bankVoltage <= 1300) {
				list.Add(DriveStrength.Term100R);
				list.Add(DriveStrength.Term200R);
			}
			else if(bankVoltage <= 1600) {
				list.Add(DriveStrength.Term68R);
				list.Add(DriveStrength.Term100R);
				list.Add(DriveStrength.Term135R);
				list.Add(DriveStrength.Term200R);
			}
			else if(bankVoltage <= 2100) {
				list.Add(DriveStrength.Term56R);
				list.Add(DriveStrength.Term82R);
				list.Add(DriveStrength.Term100R);
				list.Add(DriveStrength.Term180R);
			}
			else if(bankVoltage <= 2900) {
				list.Add(DriveStrength.Term50R);
				list.Add(DriveStrength.Term75R);
				list.Add(DriveStrength.Term100R);
				list.Add(DriveStrength.Term150R);
				list.Add(DriveStrength.Term200R);
			}
			else {
				list.Add(DriveStrength.Term68R);
				list.Add(DriveStrength.Term100R);
				list.Add(DriveStrength.Term160R);
				list.Add(DriveStrength.Term300R);
			}

			// Every band ends with TermNone.
			list.Add(DriveStrength.TermNone);

			return list;
		}

		#endregion

		#region Pin operations

		/// <summary>
		/// After verification, any PIO entry on that pin is removed first, so the pin no longer
		/// appears in PioPins; a rejected pin is only logged.
		/// </summary>
		public void AddPin(PinDescription p, PinUsage usage) {
			if(VerifyPin(p, usage)) {
				RemovePioPin(p.PinNum);
				m_pins[p.PinNum - 1].Usage = usage;
				m_pins[p.PinNum - 1].Strength = p.Strength;
				m_pins[p.PinNum - 1].Slew = p.Slew;
				m_pins[p.PinNum - 1].InputVoltage = p.InputVoltage;
				m_pins[p.PinNum - 1].TdiTmsDriver = p.TdiTmsDriver;
				m_pins[p.PinNum - 1].TdiTckDriver = p.TdiTckDriver;
			}
		}

		/// <summary>
		/// Matches by one-based pin number and returns the first match, or null when no entry uses
		/// that pin.
		/// </summary>
		public PioPin FindPioPin(uint pinNum) {
			return m_pioPins.FirstOrDefault(p => p.Pin.PinNum == pinNum);
		}

		/// <summary>
		/// Replaces any PIO entry already on the same pin, then copies strength, slew and input
		/// voltage onto the connector pin. TDI drivers are left unchanged, and an entry with a null
		/// Pin is ignored without an error.
		/// </summary>
		public void AddPioPin(PioPin p) {
			if(p.Pin != null && VerifyPin(p.Pin, PinUsage.PIO)) {
				RemovePioPin(p.Pin.PinNum);
				m_pioPins.Add(p);
				m_pins[p.Pin.PinNum - 1].Usage = PinUsage.PIO;
				m_pins[p.Pin.PinNum - 1].Strength = p.Pin.Strength;
				m_pins[p.Pin.PinNum - 1].Slew = p.Pin.Slew;
				m_pins[p.Pin.PinNum - 1].InputVoltage = p.Pin.InputVoltage;
			}
		}

		/// <summary>
		/// Only when the entry was actually in the collection is the pin reset to a fresh Input pin
		/// for the current layout.
		/// </summary>
		public void RemovePioPin(PioPin pin) {
			if(m_pioPins.Remove(pin)) {
				m_pins[pin.Pin.PinNum - 1] = new ConnectorPin(PinUsage.Input, IsXJLink2);
			}
		}

		/// <summary>
		/// Does nothing when no PIO entry uses that one-based pin number.
		/// </summary>
		public void RemovePioPin(uint pinNum) {
			var pio = FindPioPin(pinNum);
			if(pio != null) {
				RemovePioPin(pio);
			}
		}

		public void AddExternalPins(IEnumerable<ExternalHardwarePin> pins) {
			if(pins != null) {
				foreach(var p in pins) {
					AddExternalPin(p);
				}
			}
		}

		/// <summary>
		/// A pin with a null Pin is skipped silently, while name clashes and duplicate pins are
		/// logged as parse errors.
		/// </summary>
		public void AddExternalPin(ExternalHardwarePin pin) {
			if(pin.Pin != null && VerifyExternalPin(pin)) {
				m_externalPins.Add(pin);
			}
		}

		/// <summary>
		/// Removes by name through the collection's key lookup.
		/// </summary>
		public void RemoveExternalPin(string name) {
			m_externalPins.RemoveKey(name);
		}

		/// <summary>
		/// Keeps only the external pins whose names appear in at least one sequence.
		/// </summary>
		public void RemoveUnusedExternalPins() {
			if(ExternalPins.Any()) {
				var externalPinsInSequences = new HashSet<string>();
				foreach(var seq in Sequences) {
					externalPinsInSequences.UnionWith(seq.GetExternalPinsInSequence());
				}

				// Materialised with ToList before anything is removed, so the collection is not
				// changed while it is being read.
				var pinsToBeRemoved = ExternalPins.Select(p => p.Name).Except(externalPinsInSequences).ToList();
				foreach(var pinToBeRemoved in pinsToBeRemoved) {
					RemoveExternalPin(pinToBeRemoved);
				}
			}
		}

		/// <summary>
		/// Returns one-based pin numbers in ascending order, or an empty list when no pin has that
		/// usage.
		/// </summary>
		public IEnumerable<uint> FindPinUsage(PinUsage usage) {
			var pins = new List<uint>(1);
			for(uint i = 0; i < PinCount; i++) {
				if(m_pins[i].Usage == usage) {
					pins.Add(i + 1);
				}
			}

			return pins;
		}

		/// <summary>
		/// Requires at least one TDI and one TDO pin to exist.
		/// </summary>
		public string CheckPinMap() => CheckPinMapInternal(checkTdiTdoExist: true);

		/// <summary>
		/// Performs checks on the pinmap.
		/// </summary>
		/// <param name="checkTdiTdoExist">If true, checks that TDI and TDO pins exist; if false, ignores any missing taps when checking. Used externally.</param>
		public string CheckPinMap(bool checkTdiTdoExist) => CheckPinMapInternal(checkTdiTdoExist);

		/// <summary>
		/// Returns the message for the first rule broken, or null when the map passes. Checks run
		/// in order: TDI and TDO pairing per level, then optional presence, then TCK and TMS for
		/// level 1 when IsXJLink2 is false, and otherwise the driver, SWD and frequency checks.
		/// </summary>
		private string CheckPinMapInternal(bool checkTdiTdoExist) {
			var pins = new[]
			{
				PinUsage.TDI, PinUsage.TDI2, PinUsage.TDI3, PinUsage.TDI4,
				PinUsage.TDO, PinUsage.TDO2, PinUsage.TDO3, PinUsage.TDO4,
				PinUsage.TCK, PinUsage.TCKb, PinUsage.TCKc, PinUsage.TCKd,
				PinUsage.TMS, PinUsage.TMSb, PinUsage.TMSc, PinUsage.TMSd,
			};

			// Counts how many pins hold each JTAG usage; every key is filled in, so the lookups
			// below never throw.
			var pinsUsed = new Dictionary<PinUsage, int>();
			foreach(var pin in pins) {
				pinsUsed[pin] = FindPinUsage(pin).Count();
			}

			// For each level, a TDI without a TDO or a TDO without a TDI is reported; for example,
			// a TDO2 pin with no TDI2 gives "TDO2 defined but no TDI2 defined in the Pin Mapping."
			if(pinsUsed[PinUsage.TDI] == 0 && pinsUsed[PinUsage.TDO] != 0) {
				return PinMismatchText(PinUsage.TDO, PinUsage.TDI);
			}

			if(pinsUsed[PinUsage.TDI] != 0 && pinsUsed[PinUsage.TDO] == 0) {
				return PinMismatchText(PinUsage.TDI, PinUsage.TDO);
			}

			if(pinsUsed[PinUsage.TDI2] == 0 && pinsUsed[PinUsage.TDO2] != 0) {
				return PinMismatchText(PinUsage.TDO2, PinUsage.TDI2);
			}

			if(pinsUsed[PinUsage.TDI2] != 0 && pinsUsed[PinUsage.TDO2] == 0) {
				return PinMismatchText(PinUsage.TDI2, PinUsage.TDO2);
			}

			if(pinsUsed[PinUsage.TDI3] == 0 && pinsUsed[PinUsage.TDO3] != 0) {
				return PinMismatchText(PinUsage.TDO3, PinUsage.TDI3);
			}

			if(pinsUsed[PinUsage.TDI3] != 0 && pinsUsed[PinUsage.TDO3] == 0) {
				return PinMismatchText(PinUsage.TDI3, PinUsage.TDO3);
			}

			if(pinsUsed[PinUsage.TDI4] == 0 && pinsUsed[PinUsage.TDO4] != 0) {
				return PinMismatchText(PinUsage.TDO4, PinUsage.TDI4);
			}

			if(pinsUsed[PinUsage.TDI4] != 0 && pinsUsed[PinUsage.TDO4] == 0) {
				return PinMismatchText(PinUsage.TDI4, PinUsage.TDO4);
			}

			// Both presence checks require at least one pin of that kind on any of the four
			// levels.
			if(checkTdiTdoExist) {
				// making sure pins exist; this should be off for internal checks
				if(pinsUsed[PinUsage.TDI] == 0 && pinsUsed[PinUsage.TDI2] == 0 &&
						pinsUsed[PinUsage.TDI3] == 0 && pinsUsed[PinUsage.TDI4] == 0) {
					return MissingPinText(PinUsage.TDI);
				}

				if(pinsUsed[PinUsage.TDO] == 0 && pinsUsed[PinUsage.TDO2] == 0 &&
						pinsUsed[PinUsage.TDO3] == 0 && pinsUsed[PinUsage.TDO4] == 0) {
					return MissingPinText(PinUsage.TDO);
				}
			}

			// With IsXJLink2 false, only level 1 needs TCK and TMS; levels 2 to 4 are not checked
			// for them.
			if(!IsXJLink2) {
				if(pinsUsed[PinUsage.TDI] > 0 || pinsUsed[PinUsage.TDO] > 0) {
					if(pinsUsed[PinUsage.TCK] == 0) {
						return MissingPinText(PinUsage.TCK);
					}

					if(pinsUsed[PinUsage.TMS] == 0) {
						return MissingPinText(PinUsage.TMS);
					}
				}
			}
			else {
				// xjlink2 specific checks
				// TCK TMS pins
				GetDriverPinsUsed(out var tmsDriversUsed, out var tckDriversUsed);

				// Every driver named by a TDI pin must have its pin, so a TDI driven by Tmsb
				// without a TMSb pin returns the driver-missing text for TMSb.
				if(tmsDriversUsed[TdiTmsDriver.Tms] && pinsUsed[PinUsage.TMS] == 0) {
					return DriverMissingText(PinUsage.TMS);
				}

				if(tmsDriversUsed[TdiTmsDriver.Tmsb] && pinsUsed[PinUsage.TMSb] == 0) {
					return DriverMissingText(PinUsage.TMSb);
				}

				if(tmsDriversUsed[TdiTmsDriver.Tmsc] && pinsUsed[PinUsage.TMSc] == 0) {
					return DriverMissingText(PinUsage.TMSc);
				}

				if(tmsDriversUsed[TdiTmsDriver.Tmsd] && pinsUsed[PinUsage.TMSd] == 0) {
					return DriverMissingText(PinUsage.TMSd);
				}

				if(tckDriversUsed[TdiTckDriver.Tck] && pinsUsed[PinUsage.TCK] == 0) {
					return DriverMissingText(PinUsage.TCK);
				}

				if(tckDriversUsed[TdiTckDriver.Tckb] && pinsUsed[PinUsage.TCKb] == 0) {
					return DriverMissingText(PinUsage.TCKb);
				}

				if(tckDriversUsed[TdiTckDriver.Tckc] && pinsUsed[PinUsage.TCKc] == 0) {
					return DriverMissingText(PinUsage.TCKc);
				}

				if(tckDriversUsed[TdiTckDriver.Tckd] && pinsUsed[PinUsage.TCKd] == 0) {
					return DriverMissingText(PinUsage.TCKd);
				}

				// The reverse direction: a TMS or TCK pin that no TDI pin names as its driver is
				// reported as unused, so a TMSc pin with no TDI using Tmsc fails here.
				if(pinsUsed[PinUsage.TMS] > 0 && !tmsDriversUsed[TdiTmsDriver.Tms]) {
					return DriverNotUsedText(PinUsage.TMS);
				}

				if(pinsUsed[PinUsage.TMSb] > 0 && !tmsDriversUsed[TdiTmsDriver.Tmsb]) {
					return DriverNotUsedText(PinUsage.TMSb);
				}

				if(pinsUsed[PinUsage.TMSc] > 0 && !tmsDriversUsed[TdiTmsDriver.Tmsc]) {
					return DriverNotUsedText(PinUsage.TMSc);
				}

				if(pinsUsed[PinUsage.TMSd] > 0 && !tmsDriversUsed[TdiTmsDriver.Tmsd]) {
					return DriverNotUsedText(PinUsage.TMSd);
				}

				if(pinsUsed[PinUsage.TCK] > 0 && !tckDriversUsed[TdiTckDriver.Tck]) {
					return DriverNotUsedText(PinUsage.TCK);
				}

				if(pinsUsed[PinUsage.TCKb] > 0 && !tckDriversUsed[TdiTckDriver.Tckb]) {
					return DriverNotUsedText(PinUsage.TCKb);
				}

				if(pinsUsed[PinUsage.TCKc] > 0 && !tckDriversUsed[TdiTckDriver.Tckc]) {
					return DriverNotUsedText(PinUsage.TCKc);
				}

				if(pinsUsed[PinUsage.TCKd] > 0 && !tckDriversUsed[TdiTckDriver.Tckd]) {
					return DriverNotUsedText(PinUsage.TCKd);
				}

				// swd pins
				if(SwdClk >= 0 && SwdIo == -1) {
					// SWD must be assigned as a pair, using -1 as the unset value for each index.
					return "SWDCLK defined but SWDIO not defined in the Pin Mapping.";
				}

				if(SwdIo >= 0 && SwdClk == -1) {
					return "SWDIO defined but SWDCLK not defined in the Pin Mapping.";
				}

				// SWD may not sit on a pin currently powered from USB.
				if(IsSwdOnPowerPin(out var numPin)) {
					return $"Cannot assign pin {numPin} as SWD if it is enabled for USB power.";
				}

				// initial frequency
				var (pllMin, pllMax) = GetPllFrequencyRange(isXjLink2: true);
				// The frequency is checked against the range for IsXJLink2 being true, from zero
				// to Frequency.MaxTck in Hz.
				if(InitialSigGenFrequency < pllMin.ToHz() || InitialSigGenFrequency > pllMax.ToHz()) {
					return "The initial oscillator output frequency is out of range.";
				}
			}

			return null;
		}

		/// <summary>
		/// Compares the zero-based power-pin index with the SWD indices and reports the one-based
		/// pin number, so a clash on index 10 returns pinNum 11; pin 1 is checked first.
		/// </summary>
		private bool IsSwdOnPowerPin(out uint pinNum) {
			if(PowerPin1FromUSB && IsSwdPin((int)Power_Pin1_Index)) {
				pinNum = Power_Pin1_Index + 1;
				return true;
			}

			if(PowerPin11FromUSB && IsSwdPin((int)Power_Pin11_Index)) {
				pinNum = Power_Pin11_Index + 1;
				return true;
			}

			pinNum = 0;
			return false;
		}

		/// <summary>
		/// Records, for each of the four TMS drivers and each of the four TCK drivers, whether any
		/// TDI-type pin uses it; every key is always present, so later lookups never throw.
		/// </summary>
		private void GetDriverPinsUsed(
				out Dictionary<TdiTmsDriver, bool> tmsDriversUsed,
				out Dictionary<TdiTckDriver, bool> tckDriversUsed) {
			var driversToTest = new[]
			{
								TdiTmsDriver.Tms,
								TdiTmsDriver.Tmsb,
								TdiTmsDriver.Tmsc,
								TdiTmsDriver.Tmsd,
							};

			var driversToTest2 = new[]
			{
								TdiTckDriver.Tck,
								TdiTckDriver.Tckb,
								TdiTckDriver.Tckc,
								TdiTckDriver.Tckd,
							};

			tmsDriversUsed = new Dictionary<TdiTmsDriver, bool>();
			foreach(var driver in driversToTest) {
				tmsDriversUsed[driver] = m_pins.Any(
						p => p.Usage.IsTdiPin() && p.TdiTmsDriver == driver);
			}

			tckDriversUsed = new Dictionary<TdiTckDriver, bool>();
			foreach(var driver in driversToTest2) {
				tckDriversUsed[driver] = m_pins.Any(
						p => p.Usage.IsTdiPin() && p.TdiTckDriver == driver);
			}
		}

		private string MissingPinText(PinUsage usage) {
			return $"No {usage} pins defined in the Pin Mapping.";
		}

		private string PinMismatchText(PinUsage usage1, PinUsage usage2) {
			return $"{usage1} defined but no {usage2} defined in the Pin Mapping.";
		}

		private string DriverMissingText(PinUsage usage) {
			return
					$"A TDI pin expects to be driven by {usage} but {usage} is not defined in the Pin Mapping.";
		}

		private string DriverNotUsedText(PinUsage pin) {
			return $"{pin} is defined but not used by any TDI pin in the Pin Mapping.";
		}

		/// <summary>
		/// Returns true when the one-based pin number may take this usage on the current layout.
		/// Otherwise it logs an error tagged with the pin-map screen and returns false. When
		/// IsXJLink2 is true, pins 10 and 20 accept only GND, soft grounds must be on even pins,
		/// and powered pins 1 and 11 refuse any usage.
		/// </summary>
		private bool VerifyPin(PinDescription p, PinUsage usage) {
			var pinNum = p.PinNum;
			Error e = null;

			if(pinNum > PinCount || pinNum < 1) {
				e = new Error(p.Location, $"Invalid XJLink pin number: {pinNum}.");
			}
			else if(IsXJLink2) {
				if(pinNum == 10 || pinNum == 20) {
					if(usage != PinUsage.GND) {
						e = new Error(p.Location, $"Cannot control XJLink pin {pinNum}; it must be connected to ground.");
					}
				}

				// This chain runs after the pin 10 and pin 20 check, so a later match here
				// replaces the earlier error; only one error is ever logged per call.
				if(pinNum % 2 != 0 && usage == PinUsage.SoftGround) {
					e = new Error(p.Location, $"Cannot use pin {pinNum} as a soft ground; it must be an even numbered pin.");
				}
				else if(pinNum == Power_Pin1_Index + 1 && PowerPin1FromUSB) {
					e = new Error(p.Location, $"Cannot assign pin 1 as a PIO pin if it is enabled for USB power.");
				}
				else if(pinNum == Power_Pin11_Index + 1 && PowerPin11FromUSB) {
					e = new Error(p.Location, $"Cannot assign pin 11 as a PIO pin if it is enabled for USB power.");
				}
			}
			else // old xjlink
			{
				// When IsXJLink2 is false, pin 1 accepts only VCC, pin 2 accepts nothing, and pins
				// 4 and 20 accept only GND.
				if(pinNum == Power_Pin1_Index + 1 && usage != PinUsage.VCC) {
					e = new Error(p.Location, $"Cannot control XJLink pin 1.");
				}
				else if(pinNum == Power_Pin1_Index + 1 + 1) {
					e = new Error(p.Location, $"Cannot control XJLink pin 2.");
				}
				else if(pinNum == 4 || pinNum == 20) // 4, 20
				{
					if(usage != PinUsage.GND) {
						e = new Error(p.Location, $"Cannot control XJLink pin {pinNum}; it must be connected to ground.");
					}
				}
			}

			if(e == null) {
				return true;
			}

			// Tagging the error with the pin-map screen lets whatever shows the error know which
			// screen it belongs to.
			e.Screens = new[] { ScreenId.PinMap };
			AddParseError(e);
			return false;
		}

		/// <summary>
		/// Refuses a name already used by a PIO entry or by another external pin, and refuses a pin
		/// description that another external pin already uses; the checks run in that order and
		/// only the first match is logged.
		/// </summary>
		private bool VerifyExternalPin(ExternalHardwarePin pin) {
			Error e = null;

			if(m_pioPins.Any(p => p.Name == pin.Name)) {
				e = new Error(pin.Location,
						$"Cannot add external hardware pin with name \"{pin.Name}\" as this name is already used for a PIO pin");
			}
			else if(m_externalPins.Any(p => p.Name == pin.Name)) {
				e = new Error(pin.Location, $"External hardware pin with name \"{pin.Name}\" has already been added");
			}
			else if(m_externalPins.Any(p => p.Pin.Equals(pin.Pin))) {
				e = new Error(pin.Location,
						$"External hardware pin \"{pin.Pin.ToString(true)}\" has already been added");
			}

			if(e == null) {
				return true;
			}

			e.Screens = new[] { ScreenId.PinMap };
			AddParseError(e);
			return false;
		}

		#endregion
	}
}
