/*
 * Declares the enums that describe pins in a pin map: drive strength or termination, input
 * voltage, usage, USB power, slew rate, and TCK and TMS line selections. EnumString, OutputFormat,
 * PreambleOutput and SupportsXJLink attributes attach strings and hardware markers to members.
 * Many members are aliases set to another member's value, so one number can have several names,
 * and Enum.ToString on such a value may return any of them.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Preamble;
namespace MELMELIA.PinMap
{
	/// <summary>
	/// With EnumPassthru, protobuf-net writes the underlying number unchanged, so renumbering a
	/// member changes what stored data reads back as.
	/// </summary>
	[ProtoBuf.ProtoContract(EnumPassthru=true)]
	public enum DriveStrength : uint
	{
		/// <summary>
		/// Each termination's value is its resistance in ohms, so Term56R is 56 and Term300R is
		/// 300.
		/// </summary>
		[EnumString("50R"), OutputFormat("TERM_50R")] Term50R = 50,
		[EnumString("56R"), OutputFormat("TERM_56R")] Term56R = 56,
		[EnumString("58R"), OutputFormat("TERM_58R")] Term58R = 58,
		[EnumString("68R"), OutputFormat("TERM_68R")] Term68R = 68,
		[EnumString("75R"), OutputFormat("TERM_75R")] Term75R = 75,
		[EnumString("82R"), OutputFormat("TERM_82R")] Term82R = 82,
		[EnumString("100R"), OutputFormat("TERM_100R")] Term100R = 100,
		[EnumString("135R"), OutputFormat("TERM_135R")] Term135R = 135,
		[EnumString("150R"), OutputFormat("TERM_150R")] Term150R = 150,
		[EnumString("160R"), OutputFormat("TERM_160R")] Term160R = 160,
		[EnumString("180R"), OutputFormat("TERM_180R")] Term180R = 180,
		[EnumString("200R"), OutputFormat("TERM_200R")] Term200R = 200,
		[EnumString("300R"), OutputFormat("TERM_300R")] Term300R = 300,
		/// <summary>
		/// The states that are not resistors sit at the top of the uint range, above every
		/// resistance. TermNone is 0xfffffffc, High and Low follow it, and None is 0xffffffff
		/// (uint.MaxValue). High, Low and None have no EnumString.
		/// </summary>
		[EnumString("None"), OutputFormat("TERM_NONE")] TermNone = 0xfffffffc,
		[OutputFormat("HI")]High = 0xfffffffd,
		[OutputFormat("LO")]Low = 0xfffffffe,
		None = 0xffffffff,

		// Names other parts use for the values above
		[EnumString("300R"), OutputFormat("TERM_300R")] Weakest = Term300R,
	}

	/// <summary>
	/// Members count up from I_3V3 = 0, so I_1V2 is 3, Use_Bank_Input 4, Use_Bank_Output 5 and None
	/// 6; inserting a member shifts every later value.
	/// </summary>
	public enum PinInputVoltage
	{
		[EnumString("3.3V Logic"), OutputFormat("I_3V3")]I_3V3 = 0,
		[EnumString("1.8V Logic"), OutputFormat("I_1V8")]I_1V8,
		[EnumString("1.5V Logic"), OutputFormat("I_1V5")]I_1V5,
		[EnumString("1.2V Logic"), OutputFormat("I_1V2")]I_1V2,
		[EnumString("Bank Input Voltage"), OutputFormat("I_USE_BANK")]Use_Bank_Input,
		/// <summary>
		/// Use_Bank_Output and None carry no EnumString or OutputFormat, unlike the members above
		/// them.
		/// </summary>
		Use_Bank_Output,
		None
	}

	/// <summary>
	/// Values count up from Input = 0 in declaration order: TDO is 6, TDI 10, TMS 14, TCK 18, GND
	/// 22, VCC 23, PIO 24 and SIG_GEN 29. Aliases are defined by reference, so they move along if a
	/// member is inserted.
	/// </summary>
	public enum PinUsage
	{
		/// <summary>
		/// Only Input, TDO, TDI, TMS, TCK, GND, VCC and PIO carry SupportsXJLink1; the others up to
		/// SIG_GEN carry SupportsXJLink2 alone.
		/// </summary>
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("INPUT"), OutputFormat("Input")] Input = 0,
		[SupportsXJLink2, PreambleOutput("VREF_GLOBAL"), OutputFormat("VREF")] VRef,
		[SupportsXJLink2, PreambleOutput("VREF1"), OutputFormat("VREF1")] VRef1,
		[SupportsXJLink2, PreambleOutput("VREF2"), OutputFormat("VREF2")] VRef2,
		[SupportsXJLink2, PreambleOutput("RUN_BUTTON"), OutputFormat("Run Button")] RunButton,
		[SupportsXJLink2, PreambleOutput("SOFT_GND"), OutputFormat("Soft GND")] SoftGround,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDO"), OutputFormat("TDO")] TDO,
		[SupportsXJLink2, PreambleOutput("TDO2"), OutputFormat("TDO2")] TDO2,
		[SupportsXJLink2, PreambleOutput("TDO3"), OutputFormat("TDO3")] TDO3,
		[SupportsXJLink2, PreambleOutput("TDO4"), OutputFormat("TDO4")] TDO4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDI"), OutputFormat("TDI")] TDI,
		[SupportsXJLink2, PreambleOutput("TDI2"), OutputFormat("TDI2")] TDI2,
		[SupportsXJLink2, PreambleOutput("TDI3"), OutputFormat("TDI3")] TDI3,
		[SupportsXJLink2, PreambleOutput("TDI4"), OutputFormat("TDI4")] TDI4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TMS"), OutputFormat("TMS")] TMS,
		[SupportsXJLink2, PreambleOutput("TMSb"), OutputFormat("TMSb")] TMSb,
		[SupportsXJLink2, PreambleOutput("TMSc"), OutputFormat("TMSc")] TMSc,
		[SupportsXJLink2, PreambleOutput("TMSd"), OutputFormat("TMSd")] TMSd,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TCK"), OutputFormat("TCK")] TCK,
		[SupportsXJLink2, PreambleOutput("TCKb"), OutputFormat("TCKb")] TCKb,
		[SupportsXJLink2, PreambleOutput("TCKc"), OutputFormat("TCKc")] TCKc,
		[SupportsXJLink2, PreambleOutput("TCKd"), OutputFormat("TCKd")] TCKd,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("LOW"), OutputFormat("Low")] GND,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("HIGH"), OutputFormat("High")] VCC,
		/// <summary>
		/// PIO is the only member from Input to SIG_GEN with no PreambleOutput string.
		/// </summary>
		[SupportsXJLink1, SupportsXJLink2, OutputFormat("PIO")] PIO,
		[SupportsXJLink2, PreambleOutput("LED_PASS"), OutputFormat("Pass LED")] LedPass,
		[SupportsXJLink2, PreambleOutput("LED_FAIL"), OutputFormat("Fail LED")] LedFail,
		[SupportsXJLink2, PreambleOutput("LED_RUNNING"), OutputFormat("Running LED")] LedRunning,
		[SupportsXJLink2, PreambleOutput("RTCK"), OutputFormat("RTCK")] RTCK,
		[SupportsXJLink2, PreambleOutput("SIG_GEN"), OutputFormat("Oscillator Output")] SIG_GEN,

		// Pin modes the hardware layer, the XJLink self-tests and the runtime set on a pin map.
		OutputHigh, OutputLowLowInit, OutputPullHigh, OutputPullLow, ToggleWithTck, Clock, RtckIn,
		/// <summary>
		/// The members from OutputHigh (30) to FPGA_TEST_RESET (48) have no attributes, so an
		/// EnumString, OutputFormat or PreambleOutput lookup on them finds nothing.
		/// </summary>
		XjLink2OutputSoftGround, Unused, IgnoredPin, Trst, GND_UNRESERVE, VCC_UNRESERVE,
		// Usages a set step or a reset pin may name.
		C, D, nTRST, nSRST, nENABLE, FPGA_TEST_RESET,
		/// <summary>
		/// VIHH to COMPARE (49 to 59) carry only OutputFormat. LOW (50) and HIGH (53) are different
		/// values from GND (22) and VCC (23), even though GND and VCC have the preamble strings LOW
		/// and HIGH.
		/// </summary>
		[OutputFormat("VIHH")] VIHH, [OutputFormat("LOW")] LOW, [OutputFormat("HOLD")] HOLD, [OutputFormat("OFF")] OFF,
		[OutputFormat("HIGH")] HIGH, [OutputFormat("HZ")] HZ, [OutputFormat("PULLDOWN")] PULLDOWN, [OutputFormat("PULLUP")] PULLUP,
		[OutputFormat("TOGGLE")] TOGGLE, [OutputFormat("MASK")] MASK, [OutputFormat("COMPARE")] COMPARE,

		// Names other parts use for the values above (with the same attributes, as attribute
		// lookups go through the member name).
		// The pin mapping screen's name for the oscillator output, whose initial frequency it sets.
		[SupportsXJLink2, PreambleOutput("SIG_GEN"), OutputFormat("Oscillator Output")] SigGenFreq = SIG_GEN,
		/// <summary>
		/// Pio and PioPin equal PIO (24) and repeat its attribute set exactly.
		/// </summary>
		[SupportsXJLink1, SupportsXJLink2, OutputFormat("PIO")] Pio = PIO,
		[SupportsXJLink1, SupportsXJLink2, OutputFormat("PIO")] PioPin = PIO,
		// The TDO of each scan route (stand-alone scan data 1 to 4).
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDO"), OutputFormat("TDO")] SA_ScanData_1_TDO = TDO,
		[SupportsXJLink2, PreambleOutput("TDO2"), OutputFormat("TDO2")] SA_ScanData_2_TDO = TDO2,
		[SupportsXJLink2, PreambleOutput("TDO3"), OutputFormat("TDO3")] SA_ScanData_3_TDO = TDO3,
		[SupportsXJLink2, PreambleOutput("TDO4"), OutputFormat("TDO4")] SA_ScanData_4_TDO = TDO4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDI"), OutputFormat("TDI")] Tdi = TDI,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDI"), OutputFormat("TDI")] TdiPin = TDI,
		[SupportsXJLink2, PreambleOutput("TDI2"), OutputFormat("TDI2")] TdiPinB = TDI2,
		[SupportsXJLink2, PreambleOutput("TDI3"), OutputFormat("TDI3")] TdiPinC = TDI3,
		[SupportsXJLink2, PreambleOutput("TDI4"), OutputFormat("TDI4")] TdiPinD = TDI4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDO"), OutputFormat("TDO")] TdoPin = TDO,
		[SupportsXJLink2, PreambleOutput("TDO2"), OutputFormat("TDO2")] TdoPinB = TDO2,
		[SupportsXJLink2, PreambleOutput("TDO3"), OutputFormat("TDO3")] TdoPinC = TDO3,
		[SupportsXJLink2, PreambleOutput("TDO4"), OutputFormat("TDO4")] TdoPinD = TDO4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TMS"), OutputFormat("TMS")] Tms = TMS,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TMS"), OutputFormat("TMS")] TmsPin = TMS,
		[SupportsXJLink2, PreambleOutput("TMSb"), OutputFormat("TMSb")] TmsPinB = TMSb,
		[SupportsXJLink2, PreambleOutput("TMSc"), OutputFormat("TMSc")] TmsPinC = TMSc,
		[SupportsXJLink2, PreambleOutput("TMSd"), OutputFormat("TMSd")] TmsPinD = TMSd,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TCK"), OutputFormat("TCK")] Tck = TCK,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TCK"), OutputFormat("TCK")] TckPin = TCK,
		[SupportsXJLink2, PreambleOutput("TCKb"), OutputFormat("TCKb")] TckPinB = TCKb,
		[SupportsXJLink2, PreambleOutput("TCKc"), OutputFormat("TCKc")] TckPinC = TCKc,
		[SupportsXJLink2, PreambleOutput("TCKd"), OutputFormat("TCKd")] TckPinD = TCKd,
		[SupportsXJLink2, PreambleOutput("RTCK"), OutputFormat("RTCK")] Rtck = RTCK,
		/// <summary>
		/// AlwaysGround and UsagePin both equal GND (22), and Pullup3v3 equals VCC (23).
		/// </summary>
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("LOW"), OutputFormat("Low")] AlwaysGround = GND,
		[SupportsXJLink2, PreambleOutput("SOFT_GND"), OutputFormat("Soft GND")] XjLink2InputSoftGround = SoftGround,
		[SupportsXJLink2, PreambleOutput("SIG_GEN"), OutputFormat("Oscillator Output")] XjLink2SignalGenerator = SIG_GEN,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDI"), OutputFormat("TDI")] TAP_1_TDI = TDI,
		[SupportsXJLink2, PreambleOutput("TDI2"), OutputFormat("TDI2")] TAP_2_TDI = TDI2,
		[SupportsXJLink2, PreambleOutput("TDI3"), OutputFormat("TDI3")] TAP_3_TDI = TDI3,
		[SupportsXJLink2, PreambleOutput("TDI4"), OutputFormat("TDI4")] TAP_4_TDI = TDI4,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("TDI"), OutputFormat("TDI")] Tdi0 = TDI,
		[SupportsXJLink2, PreambleOutput("TDI2"), OutputFormat("TDI2")] Tdi1 = TDI2,
		[SupportsXJLink2, PreambleOutput("TDI3"), OutputFormat("TDI3")] Tdi2 = TDI3,
		[SupportsXJLink2, PreambleOutput("TDI4"), OutputFormat("TDI4")] Tdi3 = TDI4,
		/// <summary>
		/// TestReset and NotConnected carry no attributes, just like their base members Trst (40)
		/// and Unused (38).
		/// </summary>
		TestReset = Trst,
		NotConnected = Unused,
		[SupportsXJLink2, PreambleOutput("VREF_GLOBAL"), OutputFormat("VREF")] XJLink2TargetRef = VRef,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("LOW"), OutputFormat("Low")] UsagePin = GND,
		[SupportsXJLink1, SupportsXJLink2, PreambleOutput("HIGH"), OutputFormat("High")] Pullup3v3 = VCC,
	}

	/// <summary>
	/// As a Flags enum, Pin1 (1) and Pin11 (2) combine by OR, so powering both gives 3 and Neither
	/// is 0.
	/// </summary>
	[Flags]
	public enum PowerFromUsb : byte
	{
		Neither = 0,
		Pin1 = 1,
		Pin11 = 2,
		/// <summary>
		/// Default is 255 with every bit set, so a bit test such as (value &amp; Pin1) != 0 is also
		/// true for Default; compare against Default before testing bits.
		/// </summary>
		Default = byte.MaxValue,

		// The pin mapping screen's name for a mapping that powers no pin from USB
		Off = Neither,
	}

	/// <summary>
	/// Fast is 0, Medium 1, Slow 2 and None 3. VerySlow is another name for 2 and carries the same
	/// SLOW OutputFormat as Slow.
	/// </summary>
	public enum SlewRate
	{
		[OutputFormat("FAST")] Fast = 0,
		[OutputFormat("MED")] Medium,
		[OutputFormat("SLOW")] Slow,
		/// <summary>
		/// None has no OutputFormat.
		/// </summary>
		None,

		// Names other parts use for the values above
		[OutputFormat("SLOW")] VerySlow = Slow,
	}

	/// <summary>
	/// Values 0 to 3 select TCK, TCKb, TCKc or TCKd, and 4 is None. C# names are case-sensitive, so
	/// Tck, TCK and Primary are three names for 0, and TCKB is a separate name for Tckb's 1.
	/// </summary>
	public enum TdiTckDriver : uint
	{
		[EnumString("TCK"), OutputFormat("TCK")] Tck = 0,
		[EnumString("TCKb"), OutputFormat("TCKb")] Tckb = 1,
		[EnumString("TCKc"), OutputFormat("TCKc")] Tckc = 2,
		[EnumString("TCKd"), OutputFormat("TCKd")] Tckd = 3,
		/// <summary>
		/// None carries no EnumString or OutputFormat.
		/// </summary>
		None = 4,

		// Names other parts use for the values above
		[EnumString("TCK"), OutputFormat("TCK")] Primary = Tck,
		[EnumString("TCK"), OutputFormat("TCK")] TCK = Tck,
		[EnumString("TCKb"), OutputFormat("TCKb")] TCKB = Tckb,
		[EnumString("TCKc"), OutputFormat("TCKc")] TCKC = Tckc,
		[EnumString("TCKd"), OutputFormat("TCKd")] TCKD = Tckd,
	}

	/// <summary>
	/// Laid out like TdiTckDriver: 0 to 3 select TMS, TMSb, TMSc or TMSd, 4 is None, and the
	/// upper-case members are aliases for the same numbers.
	/// </summary>
	public enum TdiTmsDriver : uint
	{
		[EnumString("TMS"), OutputFormat("TMS")] Tms = 0,
		[EnumString("TMSb"), OutputFormat("TMSb")] Tmsb = 1,
		[EnumString("TMSc"), OutputFormat("TMSc")] Tmsc = 2,
		[EnumString("TMSd"), OutputFormat("TMSd")] Tmsd = 3,
		None = 4,

		// Names other parts use for the values above
		[EnumString("TMS"), OutputFormat("TMS")] TMS = Tms,
		[EnumString("TMSb"), OutputFormat("TMSb")] TMSB = Tmsb,
		[EnumString("TMSc"), OutputFormat("TMSc")] TMSC = Tmsc,
		[EnumString("TMSd"), OutputFormat("TMSd")] TMSD = Tmsd,
	}

}
