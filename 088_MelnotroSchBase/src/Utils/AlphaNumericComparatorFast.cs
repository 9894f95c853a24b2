using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils
{
	/// <summary>
	/// Natural-order comparer: digit runs compare by numeric value, letters ignore case, and case
	/// only breaks ties.
	/// </summary>
	public class AlphaNumericComparatorFast : IComparer<string> {

		/// <summary>
		/// Returns a negative value if s1 sorts before s2, a positive value
		/// if s1 sorts after s2, or 0 if s1 is equal to s2.
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns></returns>
		public int Compare(string s1, string s2)
		{
			// Null sorts before any string; two nulls are equal.
			if(s1 == null) {
				if(s2 == null) {
					return 0;
				}
				return -1;
			}

			if(s2 == null) {
				return 1;
			}

			int marker1 = 0;
			int marker2 = 0;
			int caseDiff = 0;

			// Walk through the two strings with two markers.
			while(marker1 < s1.Length && marker2 < s2.Length) {
				char ch1 = s1[marker1];
				char ch2 = s2[marker2];

				if(!char.IsDigit(ch1) && !char.IsDigit(ch2)) {
					// Letters compare case-insensitively; the first case difference is remembered.
					if(ch1 != ch2) {
						char lower1 = char.ToLower(ch1);
						char lower2 = char.ToLower(ch2);
						if(lower1 != lower2) {
							return lower1 - lower2;
						}
						if(caseDiff == 0) {
							// Only the first case difference counts, and lowercase sorts first.
							caseDiff = char.IsLower(ch1) ? -1 : 1;
						}
					}
					marker1++;
					marker2++;
				} else if(char.IsDigit(ch1) && char.IsDigit(ch2)) {
					// Collect the digit runs in both strings and skip their leading zeros.
					int start1 = marker1++;
					while(marker1 < s1.Length && char.IsDigit(s1[marker1])) {
						marker1++;
					}
					while(start1 < marker1 && s1[start1] == '0') {
						start1++;
					}

					int start2 = marker2++;
					while(marker2 < s2.Length && char.IsDigit(s2[marker2])) {
						marker2++;
					}
					while(start2 < marker2 && s2[start2] == '0') {
						start2++;
					}

					// A longer number is the greater one; equal lengths compare digit by digit.
					int result = (marker1 - start1) - (marker2 - start2);
					if(result != 0) {
						return result;
					}
					while(start1 < marker1) {
						result = s1[start1] - s2[start2];
						if(result != 0) {
							return result;
						}
						start1++;
						start2++;
					}
				} else {
					// Numbers sort before letters.
					if(char.IsDigit(ch1)) {
						return -1;
					}
					return 1;
				}
			}
			// A string that is a prefix of the other sorts first.
			if(marker1 < s1.Length) {
				return 1;
			}
			if(marker2 < s2.Length) {
				return -1;
			}
			if(caseDiff == 0) {
				// With no case difference, the shorter string sorts first, so "a01" sorts before
				// "a001".
				return s1.Length - s2.Length;
			}
			return caseDiff;
 
		}

		/// <summary>
		/// Shared instance of the comparer.
		/// </summary>
		public static AlphaNumericComparatorFast Instance { get; } = new AlphaNumericComparatorFast();
	}

}
