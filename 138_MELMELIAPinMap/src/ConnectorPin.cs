/*
 * Holds one connector pin's settings as a value: its usage, drive strength, slew rate, input
 * voltage, and the TMS and TCK drivers for TDI pins. Every constructor chains to the usage-only
 * one, which sets the defaults, and then overwrites only the fields it takes. Equality, hashing
 * and the text form read these same fields.
 */
using System;

namespace MELMELIA.PinMap
{
	/// <summary>
	/// protobuf-net stores every field implicitly and, with SkipConstructor, builds instances
	/// without running any constructor, so the TDI driver defaults come only from the stored
	/// fields.
	/// </summary>
	[ProtoBuf.ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public struct ConnectorPin
	{
		public PinUsage            Usage;
		public DriveStrength       Strength;
		public SlewRate            Slew;
		public PinInputVoltage     InputVoltage;
		public TdiTmsDriver        TdiTmsDriver;
		public TdiTckDriver        TdiTckDriver;

		/// <summary>
		/// Resets every setting to None and derives the TDI drivers from usage: TDI2 gets Tmsb and
		/// Tckb, any other TDI pin gets Tms and Tck.
		/// </summary>
		public ConnectorPin(PinUsage usage)
		{
			Usage  = usage;
			Strength = DriveStrength.None;
			Slew = SlewRate.None;
			InputVoltage = PinInputVoltage.None;
			if (usage.IsTdiPin())
			{
				if (usage == PinUsage.TDI2)
				{
					this.TdiTmsDriver = TdiTmsDriver.Tmsb;
					this.TdiTckDriver = TdiTckDriver.Tckb;
				}
				else
				{
					this.TdiTmsDriver = TdiTmsDriver.Tms;
					this.TdiTckDriver = TdiTckDriver.Tck;
				}
			}
			else
			{
				this.TdiTmsDriver = TdiTmsDriver.None;
				this.TdiTckDriver = TdiTckDriver.None;
			}
		}

		public ConnectorPin(PinUsage usage, DriveStrength strength)
		: this(usage)
		{
			Strength = strength;
		}

		public ConnectorPin(PinUsage usage, PinInputVoltage voltage)
		: this(usage)
		{
			InputVoltage = voltage;
		}

		/// <summary>
		/// When false, InputVoltage keeps the None set by the base constructor.
		/// </summary>
		public ConnectorPin(PinUsage usage, bool isXJLink2)
		: this(usage)
		{
			if (isXJLink2) InputVoltage = PinInputVoltage.Use_Bank_Input;
		}

		public ConnectorPin(PinUsage usage, DriveStrength strength, bool isXJLink2)
		: this (usage, strength)
		{
			if (isXJLink2) Slew = SlewRate.Medium;
		}

		public ConnectorPin(PinUsage usage, DriveStrength strength, SlewRate slewRate)
		: this(usage, strength)
		{
			Slew = slewRate;
		}

		/// <summary>
		/// Here tms and tck replace the drivers the base constructor derived from usage.
		/// </summary>
		public ConnectorPin(PinUsage usage, DriveStrength strength, SlewRate slewRate, TdiTmsDriver tms, TdiTckDriver tck)
		: this(usage, strength)
		{
			Slew = slewRate;
			TdiTmsDriver = tms;
			TdiTckDriver = tck;
		}

		public static bool operator ==(ConnectorPin lhs, ConnectorPin rhs)
		{
			return lhs.Equals(rhs);
		}

		public static bool operator !=(ConnectorPin lhs, ConnectorPin rhs)
		{
			return !lhs.Equals(rhs);
		}

		/// <summary>
		/// Compares the same six fields that GetHashCode combines, so equal pins hash alike.
		/// </summary>
		public bool Equals(ConnectorPin other)
		{
			if (Usage  != other.Usage)  return false;
			if (Strength  != other.Strength)  return false;
			if (InputVoltage != other.InputVoltage) return false;
			if (Slew != other.Slew) return false;
			if (TdiTmsDriver != other.TdiTmsDriver) return false;
			if (TdiTckDriver != other.TdiTckDriver) return false;
			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj is ConnectorPin o)
				return Equals(other: o);

			return false;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Usage, Strength, InputVoltage, Slew, TdiTmsDriver, TdiTckDriver);
		}

		public override string ToString()
		{
			// The zero usage value and TDO print without the strength; any other usage prints as
			// usage, "/", strength.
			if (Usage == 0 || Usage == PinUsage.TDO)
				return Usage.ToString();

			return Usage.ToString() + "/" + Strength.ToString();
		}
	}
}
