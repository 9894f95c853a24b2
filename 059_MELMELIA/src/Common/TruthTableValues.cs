/*
 * Classifies and compares truth-table pin values. TruthTableValue wraps a mutable TTPinVal and
 * reports whether it acts as an input (Lo, Hi, X) or an output (Zero, One, Hi_Z). It also reports
 * whether the value conflicts with another value, with a drive value or with a required output
 * type, and it maps drive values to pin values. TTPinValExtensions offers the same checks on a
 * bare TTPinVal, plus IsHigh and IsLow.
 */
using System;

namespace MELMELIA.Common
{
    
    /// <summary>
    /// Reference type with a public mutable field, so every holder of the same instance sees a
    /// change to Value; TruthTable.GetCopyOfRow creates fresh instances, so editing its copy leaves
    /// the table unchanged.
    /// </summary>
    public class TruthTableValue
    {
        #region Properties
        public TTPinVal Value;
        #endregion

        #region Constructors
        public TruthTableValue(TTPinVal val)
        {
            Value = val;
        }
        #endregion

        #region Read Only Properties

        public bool IsOutput
        {
            // Hi_Z counts as an output but not as an active output; see IsActiveOutput.
            get { return Value == TTPinVal.Hi_Z || Value == TTPinVal.One || Value == TTPinVal.Zero; } 
            
        }

        public bool IsInput
        {
            // X counts as an input but not as an active input; see IsActiveInput.
            get { return Value == TTPinVal.Lo || Value == TTPinVal.Hi || Value == TTPinVal.X; }
        }
        public bool IsActiveOutput
        {
            get { return Value == TTPinVal.One || Value == TTPinVal.Zero; }
        }

        public bool IsActiveInput
        {
            get { return Value == TTPinVal.Hi || Value == TTPinVal.Lo; }
        }

        #endregion

        #region Overridden methods

        public override string ToString()
        {
			return Value.ToString();

		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Does this TruthTableValue conflict with another triple?
        /// </summary>
        public bool ConflictsValueWith(TruthTableValue val2)
        {
			// A conflict means the two values require opposite levels: a high of either kind (One,
			// Hi) against a low of either kind (Zero, Lo). Example: this = Lo and val2 = One gives
			// true. X and Hi_Z on either side never conflict.
			switch (val2.Value)
			{
				case TTPinVal.One:	return ( (Value == TTPinVal.Zero) || (Value == TTPinVal.Lo));
				case TTPinVal.Zero:	return ( (Value == TTPinVal.One) || (Value == TTPinVal.Hi));
				case TTPinVal.Lo: 	return ((Value == TTPinVal.Hi) || (Value == TTPinVal.One));
				case TTPinVal.Hi:	return ( (Value == TTPinVal.Lo) || (Value == TTPinVal.Zero));
				default:
					return false;
			}
		}

        /// <summary>
        /// Does this TruthTableValue conflict with a static value
        /// </summary>
        public bool ConflictsValueWith(DriveValue val2)
        {
			// High and Low conflict with any value of the opposite level. An Input net conflicts
			// only with the expected outputs One and Zero. Any other drive value conflicts with
			// nothing.
			switch (val2)
			{
				case DriveValue.High:	return ( (Value == TTPinVal.Zero) || (Value == TTPinVal.Lo));
				case DriveValue.Low:	return ( (Value == TTPinVal.One) || (Value == TTPinVal.Hi));
				case DriveValue.Input:	return ( (Value == TTPinVal.Zero) || (Value == TTPinVal.One));
				default:
					return false;
			}
		}

        /// <summary>
        /// Does this TruthTableValue conflict with a static value
        /// </summary>
        public bool ConflictsValueWith(TTOutputType val2)
        {
			switch (val2)
			{
                // DrivingOutput needs One or Zero, so every other value conflicts, Hi_Z and all
                // inputs included. InputOrZ rejects only the two driven levels, and Input also
                // rejects Hi_Z.
                case TTOutputType.DrivingOutput: return ((Value != TTPinVal.One) && (Value != TTPinVal.Zero));
                case TTOutputType.InputOrZ: return((Value == TTPinVal.One) || (Value == TTPinVal.Zero));
                case TTOutputType.Input: return ((Value == TTPinVal.One) || (Value == TTPinVal.Zero) || (Value == TTPinVal.Hi_Z));
                default: return false;
            }
		}


		/// <summary>
		/// Get the opposite input value (hi<->lo)
		/// </summary>
		public TTPinVal OppositeInputValue
		{
			get
			{
				// X maps to itself. Any output value reaches the throw, so check IsInput before
				// reading this.
				if (Value == TTPinVal.Hi)
					return TTPinVal.Lo;
				if (Value == TTPinVal.Lo)
					return TTPinVal.Hi;
                if (Value == TTPinVal.X)
                    return TTPinVal.X;
                throw new InvalidOperationException("value was not an input");
			}
		}

        /// <summary>
        /// Return an input Translation Table string representation equivalent to a driven net value
        /// </summary>
        public static TTPinVal EquivalentInputValue(DriveValue dv)
        {
            // Maps a drive level to the input value that drives the same level. Input throws, and
            // any other drive value maps to X.
            if (dv == DriveValue.High)
                return TTPinVal.Hi;
            if (dv == DriveValue.Low)
                return TTPinVal.Lo;
            if(dv == DriveValue.Input)
                throw new InvalidOperationException("unable to provide an input value equivalent when net can't be driven");
            return TTPinVal.X; //Don't care about undriven xnets, just need to meet our output conditions.
        }

        /// <summary>
        /// Return an output Translation Table string representation equivalent to a driven net value
        /// </summary>
        public static TTPinVal EquivalentOutputValue(DriveValue dv)
        {
			// Only High and Low have output equivalents; every other drive value throws, Input
			// included.
			if (dv == DriveValue.High)
				return TTPinVal.One;
			if (dv == DriveValue.Low)
                return TTPinVal.Zero;
            throw new InvalidOperationException(string.Format("no equivalent translation exists for drive value {0}", dv.ToString()));
        }

        /// <summary>
        /// Same test as IsActiveOutput, in a static form that fits a Func&lt;TruthTableValue,
        /// bool&gt;.
        /// </summary>
        public static bool ValueIsActiveOutput(TruthTableValue val)
        {
            return val.Value == TTPinVal.Zero || val.Value == TTPinVal.One;
        }

        #endregion

    }

    /// <summary>
    /// Each method repeats the matching TruthTableValue test on a plain TTPinVal, so a change to
    /// the rules in one place needs the same change in the other.
    /// </summary>
    public static class TTPinValExtensions
    {
        #region Public Convenience Methods

        public static bool IsHigh(this TTPinVal val)
        {
            // Pairs the input and output forms of each level: Hi and One are high, Lo and Zero are
            // low, and X and Hi_Z are neither.
            switch (val)
            {
                case TTPinVal.Hi:
                case TTPinVal.One:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsLow(this TTPinVal val)
        {
            switch (val)
            {
                case TTPinVal.Lo:
                case TTPinVal.Zero:
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region Public methods ported from TruthTable

        /// <summary>
        /// Does this TruthTableValue conflict with another triple?
        /// </summary>
        public static bool ConflictsValueWith(this TTPinVal val1, TruthTableValue val2)
        {
            // Same table as the instance method, with val1 in place of Value. The relation is
            // symmetric: the conflicting pairs are One–Zero, One–Lo, Hi–Zero and Hi–Lo, so
            // swapping the arguments gives the same answer.
            switch (val2.Value)
            {
                case TTPinVal.One: return ((val1 == TTPinVal.Zero) || (val1 == TTPinVal.Lo));
                case TTPinVal.Zero: return ((val1 == TTPinVal.One) || (val1 == TTPinVal.Hi));
                case TTPinVal.Lo: return ((val1 == TTPinVal.Hi) || (val1 == TTPinVal.One));
                case TTPinVal.Hi: return ((val1 == TTPinVal.Lo) || (val1 == TTPinVal.Zero));
                default: return false;
            }
        }

        /// <summary>
        /// Does this TruthTableValue conflict with a static value
        /// </summary>
        public static bool ConflictsValueWith(this TTPinVal val1, DriveValue val2)
        {
            // Same rules as TruthTableValue.ConflictsValueWith(DriveValue), applied to val1.
            switch (val2)
            {
                case DriveValue.High: return ((val1 == TTPinVal.Zero) || (val1 == TTPinVal.Lo));
                case DriveValue.Low: return ((val1 == TTPinVal.One) || (val1 == TTPinVal.Hi));
                case DriveValue.Input: return ((val1 == TTPinVal.Zero) || (val1 == TTPinVal.One));
                default: return false;
            }
        }

        /// <summary>
        /// Does this TruthTableValue conflict with a static value
        /// </summary>
        public static bool ConflictsValueWith(this TTPinVal val1, TTOutputType val2)
        {
            switch (val2)
            {
                // Same rules as TruthTableValue.ConflictsValueWith(TTOutputType), applied to val1.
                case TTOutputType.DrivingOutput: return ((val1 != TTPinVal.One) && (val1 != TTPinVal.Zero));
                case TTOutputType.InputOrZ: return ((val1 == TTPinVal.One) || (val1 == TTPinVal.Zero));
                case TTOutputType.Input: return ((val1 == TTPinVal.One) || (val1 == TTPinVal.Zero) || (val1 == TTPinVal.Hi_Z));
                default: return false;
            }
        }
        #endregion

        #region Public methods ported from TruthTableValue 

        public static bool IsOutput(this TTPinVal val)
        {
            return val == TTPinVal.Hi_Z || val == TTPinVal.One || val == TTPinVal.Zero;
        }

        public static bool IsInput(this TTPinVal val)
        {
            return val == TTPinVal.Lo || val == TTPinVal.Hi || val == TTPinVal.X;
        }

        public static bool IsActiveOutput(this TTPinVal val)
        {
            return val == TTPinVal.One || val == TTPinVal.Zero;
        }
        public static bool IsActiveInput(this TTPinVal val)
        {
            return val == TTPinVal.Hi || val == TTPinVal.Lo;
        }

        #endregion
    }
}
