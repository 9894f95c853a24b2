/*
 * Models a bus label such as "D[7..0]": a prefix plus an inclusive index range that may run up or
 * down. TryParse splits a label into prefix and bounds and records a BusSignalParseResult and a
 * TBusKind; on most failures it keeps the whole label as the prefix. The other members expand the
 * range into names or numbers and map between a signal number and its position counted from
 * FirstSignalIdx. Equality and hashing compare RawText case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rt_Util;

namespace Melnotro.Sch.Core.Model
{
	public class BusSignals : IEquatable<BusSignals>
	{
		public static readonly BusSignals Empty = new BusSignals(string.Empty);
		/// <summary>
		/// Bounds are stored as given. A negative bound marks the label as not a bus, and equal
		/// bounds count as ascending. RawText is rebuilt, so ("D", 0, 3) gives "D[0..3]".
		/// </summary>
		public BusSignals(string busPrefix, int firstValue, int lastValue)
		{
			BusPrefix = busPrefix;
			FirstSignalIdx = firstValue;
			LastSignalIdx = lastValue;
			if (firstValue < 0 || lastValue < 0)
			{
				this.BusKind = TBusKind.eTBusNotABus;
			}
			else if (firstValue <= lastValue)
			{
				this.BusKind = TBusKind.eTBusKindUp;
			}
			else if (firstValue > lastValue)
			{
				this.BusKind = TBusKind.eTBusKindDown;
			}
			else
			{
				this.BusKind = TBusKind.eTBusInvalid;
			}

			RawText = string.Format("{0}[{1}..{2}]", busPrefix, firstValue, lastValue);
		}

		private BusSignals(string nonBusLabel)
		{
			BusPrefix = nonBusLabel;
			this.FirstSignalIdx = -1;
			this.LastSignalIdx = -1;
			this.BusKind = TBusKind.eTBusNotABus;
			this.BusSignalParseResult = BusSignalParseResult.eNotABusSignal;
			RawText = nonBusLabel;
		}

		public string BusPrefix
		{
			get;
			private set;
		}

		public int FirstSignalIdx
		{
			get;
			private set;
		}

		public int LastSignalIdx
		{
			get;
			private set;
		}

		public TBusKind BusKind
		{
			get;
			private set;
		}

		public BusSignalParseResult BusSignalParseResult
		{
			get;
			private set;
		}

		public string RawText
		{
			get;
		}

		public static BusSignalParseResult TryParse(string name, out BusSignals busSignals)
		{
			if (string.IsNullOrEmpty(name))
			{
				busSignals = Empty;
				return BusSignalParseResult.eNotABusSignal;
			}

			int openingBracketIndex = name.IndexOf('[');
			// The closing bracket is searched for after the opening one; with no opening bracket
			// the search starts at index 0.
			int closingBracketIndex = name.IndexOf(']', openingBracketIndex + 1);

			if (openingBracketIndex == -1 || closingBracketIndex == -1)
			{
				BusSignalParseResult bracketNotFoundParseResult;
				if (openingBracketIndex == -1 && closingBracketIndex == -1)
				{
					bracketNotFoundParseResult = BusSignalParseResult.eNotABusSignal;
				}
				else if (openingBracketIndex == -1)
				{
					bracketNotFoundParseResult = BusSignalParseResult.eLeftBracketMissing;
				}
				else
				{
					bracketNotFoundParseResult = BusSignalParseResult.eRightBracketMissing;
				}

				busSignals = new BusSignals(name) {BusSignalParseResult = bracketNotFoundParseResult};
				return bracketNotFoundParseResult;
			}

			// The range operator must lie between the brackets, so "A[3]..", whose operator
			// follows the closing bracket, fails here.
			int rangeOperatorIndex = name.IndexOf("..", openingBracketIndex + 1, StringComparison.Ordinal);
			if (rangeOperatorIndex == -1 || rangeOperatorIndex > closingBracketIndex)
			{
				busSignals = new BusSignals(name) { BusSignalParseResult = BusSignalParseResult.eRangeOperatorMissing };
				return BusSignalParseResult.eRangeOperatorMissing;
			}

			var leftIndexString = name.Substring(openingBracketIndex + 1, rangeOperatorIndex - openingBracketIndex - 1).Trim();
			var rightIndexStart = rangeOperatorIndex + 2;
			var rightIndexString = name.Substring(rightIndexStart, closingBracketIndex - rightIndexStart).Trim();
			
			busSignals = new BusSignals(name);
			busSignals.BusPrefix = name.Substring(0, openingBracketIndex); 
			
			
			// Negative signal indices are not supported; -1 indicates an error
			var parsingResult = BusSignalParseResult.eSuccess;
			// The right bound is parsed before the left, so when both fail, the left bound's error
			// is the one reported. Any bound that fails becomes -1.
			if (int.TryParse(rightIndexString, out int rightIndex))
			{
				if (rightIndex < 0)
				{
					parsingResult = BusSignalParseResult.eNegativeRightRange;
					rightIndex = -1;
				}
			}
			else
			{
				// A non-empty bound that is not an integer, such as "x", becomes -1 but leaves the
				// result at eSuccess.
				if (string.IsNullOrEmpty(rightIndexString))
				{
					parsingResult = BusSignalParseResult.eEmptyRightRangeString;
				}
			
				rightIndex = -1;
			}

			if (int.TryParse(leftIndexString, out int leftIndex))
			{
				if (leftIndex < 0)
				{
					parsingResult = BusSignalParseResult.eNegativeLeftRange;
					leftIndex = -1;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(leftIndexString))
				{
					parsingResult = BusSignalParseResult.eEmptyLeftRangeString;
				}
			
				leftIndex = -1;
			}

			// A successful parse with a -1 bound (non-integer text) leaves the kind at
			// eTBusInvalid, and any error code gives eTBusNotABus. Two valid bounds decide the
			// kind instead: "D[7..0]" is down, while "D[0..7]" and "D[3..3]" are up.
			TBusKind busKind = parsingResult == BusSignalParseResult.eSuccess ? TBusKind.eTBusInvalid : TBusKind.eTBusNotABus;
			if (leftIndex >= 0 && rightIndex >= 0)
			{
				busKind = leftIndex > rightIndex ? TBusKind.eTBusKindDown : TBusKind.eTBusKindUp;
			}
			
			busSignals.FirstSignalIdx = leftIndex;
			busSignals.LastSignalIdx = rightIndex;
			busSignals.BusKind = busKind;

			if (parsingResult != BusSignalParseResult.eSuccess)
			{
				// On an error the whole label becomes the prefix, so GetSignals then yields just
				// that label.
				busSignals.BusPrefix = name;
				busSignals.BusSignalParseResult = parsingResult;
				return parsingResult;
			}

			// Text after ']' is reported, but the parsed fields stay: "D[0..3]x" keeps prefix "D"
			// and range 0..3.
			if (closingBracketIndex != name.Length - 1)
			{
				busSignals.BusSignalParseResult = BusSignalParseResult.eRightBracketIsNotLastChar;
				return BusSignalParseResult.eRightBracketIsNotLastChar;
			}

			return BusSignalParseResult.eSuccess;
		}

		public static BusSignals Create(string busLabel)
		{
			// The parse result is discarded here; callers can read it from BusSignalParseResult on
			// the returned object.
			TryParse(busLabel, out var busSignals);

			return busSignals;
		}

		public static BusSignals CreateFromNonBusLabel(string nonBusLabel)
		{
			return new BusSignals(nonBusLabel);
		}

		public IEnumerable<string> GetSignals()
		{
			if (FirstSignalIdx == -1 || LastSignalIdx == -1)
			{
				yield return BusPrefix;
				yield break;
			}

			// For "D[0..2]", inc is 1 and last is 3, giving D0, D1, D2. Equal bounds give inc -1
			// and last one below the bound, so the loop yields that single signal.
			int inc = (FirstSignalIdx < LastSignalIdx) ? 1 : -1;
			int last = LastSignalIdx + inc;
			for (int i = FirstSignalIdx; i != last; i += inc)
			{
				yield return BusPrefix + i;
			}
		}

		public int Count()
		{
			if (BusKind == TBusKind.eTBusNotABus || BusKind == TBusKind.eTBusInvalid)
			{
				return 0;
			}

			// Both ends count: "D[7..0]" gives 8.
			return Math.Abs(LastSignalIdx - FirstSignalIdx) + 1;
		}

		public bool IsBusSignalsLabel()
		{
			// Also true for the eTBusInvalid kind, not only for up and down.
			return BusKind != TBusKind.eTBusNotABus;
		}

		public IEnumerable<int> GetSignalValues()
		{
			if (FirstSignalIdx == -1 || LastSignalIdx == -1)
			{
				yield break;
			}

			int inc = (FirstSignalIdx < LastSignalIdx) ? 1 : -1;
			int last = LastSignalIdx + inc;
			for (int i = FirstSignalIdx; i != last; i += inc)
			{
				yield return i;
			}
		}

		private bool IsAscending()
		{
			return this.BusKind == TBusKind.eTBusKindUp;
		}

		/// <summary>
		/// Maps a position counted from FirstSignalIdx to a signal number: in "D[7..0]", position 2
		/// gives 7 - 2 = 5. Positions at or past Count give null, which covers every position when
		/// Count is 0.
		/// </summary>
		public int? GetSignalNumber(int absoluteSignalIndex)
		{
			if (absoluteSignalIndex >= this.Count())
			{
				return default(int?);
			}
			int num = (!this.IsAscending()) ? (-absoluteSignalIndex) : absoluteSignalIndex;
			return this.FirstSignalIdx + num;
		}

		/// <summary>
		/// Inverse of GetSignalNumber: number 5 in "D[7..0]" gives 7 - 5 = 2.
		/// </summary>
		private int GetSignalIdx(int signalNumber)
		{
			if (!this.IsAscending())
			{
				return this.FirstSignalIdx - signalNumber;
			}
			return signalNumber - this.FirstSignalIdx;
		}

		public string GetSignalName(int absoluteSignalIndex)
		{
			int num = (!this.IsAscending()) ? (-absoluteSignalIndex) : absoluteSignalIndex;
			if (absoluteSignalIndex >= this.Count())
			{
				return string.Empty;
			}
			return this.BusPrefix + (this.FirstSignalIdx + num);
		}

		/// <summary>
		/// Returns the smallest signal number in the range: 0 for both "D[7..0]" and "D[0..7]".
		/// </summary>
		public int GetOffset()
		{
			if (this.BusKind == TBusKind.eTBusNotABus || this.BusKind == TBusKind.eTBusInvalid)
			{
				return 0;
			}
			if (!this.IsAscending())
			{
				return this.LastSignalIdx;
			}
			return this.FirstSignalIdx;
		}

		private bool IsSignalNumberInRange(int signalNumber)
		{
			if (this.IsAscending())
			{
				return this.FirstSignalIdx <= signalNumber && signalNumber <= this.LastSignalIdx;
			}
			return this.LastSignalIdx <= signalNumber && signalNumber <= this.FirstSignalIdx;
		}

		public int GetSignalIdx(string signalName)
		{
			// The round-trip comparison rejects text that int.TryParse accepts but that is not a
			// signal name, such as "D05" or "D+5", because "D" + 5 is "D5". Numbers outside the
			// range also give -1.
			if (!signalName.StartsWith(this.BusPrefix, StringComparison.OrdinalIgnoreCase) || !int.TryParse(signalName.Substring(this.BusPrefix.Length), out int num) || !signalName.Equals(this.BusPrefix + num, StringComparison.OrdinalIgnoreCase) || !this.IsSignalNumberInRange(num))
			{
				return -1;
			}
			return this.GetSignalIdx(num);
		}

		public bool IsIndexInRange(int signalIndex)
		{
			return signalIndex >= 0 && signalIndex < this.Count();
		}

		/// <summary>
		/// The checks run in order, so the first failing test sets the result code. Element 0 of
		/// the split is compared as the prefix and element 1 as the index text.
		/// </summary>
		public BusSignalsContentCheckResult CheckIfContains(string signalName)
		{
			string[] designatorPrefixAndIndex = Melnotro.Sch.Core.Utils.ConnectionUtils.GetDesignatorPrefixAndIndex(signalName, 0);
			if (string.IsNullOrEmpty(designatorPrefixAndIndex[0]))
			{
				return BusSignalsContentCheckResult.eEmptyPrefix;
			}
			if (!this.BusPrefix.Equals(designatorPrefixAndIndex[0], StringComparison.OrdinalIgnoreCase))
			{
				return BusSignalsContentCheckResult.eBusPrefixDoesNotMatch;
			}
			if (string.IsNullOrEmpty(designatorPrefixAndIndex[1]))
			{
				return BusSignalsContentCheckResult.eEmptyIndex;
			}
			if (!int.TryParse(designatorPrefixAndIndex[1], out int signalNumber))
			{
				return BusSignalsContentCheckResult.eInvalidIndexFormat;
			}
			if (!this.IsSignalNumberInRange(signalNumber))
			{
				return BusSignalsContentCheckResult.eIndexOutOfRange;
			}
			return BusSignalsContentCheckResult.eIsBusSignal;
		}

		public override bool Equals(object obj)
		{
			return obj is BusSignals busSignals && this.Equals(busSignals);
		}

		public bool Equals(BusSignals other)
		{
			// Parsed labels keep the full input as RawText, so "d[0..3]" equals new
			// BusSignals("D", 0, 3), but "D[ 0..3]" does not.
			return other != null && this.RawText.Equals(other.RawText, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(this.RawText);
		}
	}
}
