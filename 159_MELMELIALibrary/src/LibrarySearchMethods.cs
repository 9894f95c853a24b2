using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.Library
{
	public static class LibrarySearchMethods
	{
		// Turns each group of digits and non-digits into a list item. eg "CLLM2167ZC" =>  CLLM ; 2167 ; ZC
		// Added the ability to break these up more into other non-alphanumeric characters. e.g 24AA02-/SN -> 24 ; AA ; 02 ; - ; / ; SN 
		public static List<string> GetPartNumberAtoms(string partNumber)
		{
			List<string> listPartNumber = new List<string>();
			// Empty or null input gives an empty list.
			while (!string.IsNullOrEmpty(partNumber))
			{
				string nonAlphaNum = string.Empty;
				//gathers up non-alphanumeric characters at the beginning and puts them into one group.
				while (partNumber.Length != 0 && !Char.IsLetterOrDigit(partNumber[0]))
				{
					nonAlphaNum += partNumber[0].ToString();
					partNumber = partNumber.Remove(0, 1);
				}

				//if reached the end of the string then add and return the remaining non-alphanumeric characters we just collected.
				if (String.IsNullOrEmpty(partNumber))
				{
					// Trailing punctuation becomes its own atom, e.g. "AB-" gives AB ; -.
					listPartNumber.Add(nonAlphaNum);
					return listPartNumber;
				}

				//group up sequential letters and numbers separately.
				if (Char.IsLetter(partNumber[0]))
				{
					while (partNumber.Length != 0 && Char.IsLetter(partNumber[0]))
					{
						nonAlphaNum += partNumber[0].ToString();
						partNumber = partNumber.Remove(0, 1);
					}
					listPartNumber.Add(nonAlphaNum);
				}
				else if (Char.IsNumber(partNumber[0]))
				{
					while (partNumber.Length != 0 && Char.IsNumber(partNumber[0]))
					{
						nonAlphaNum += partNumber[0].ToString();
						partNumber = partNumber.Remove(0, 1);
					}
					listPartNumber.Add(nonAlphaNum);
				}
			}

			return listPartNumber;
		}

		// merges consecutive search criteria into one string from the end to the beginning exluding preceding digits eg CLLM2167ZC => ... ; CLLMZC+2167ZC ; CLLM+2167ZC ; CLLM ; 2167ZC;  2167 ; ZC
		public static List<string> GetPartNumberSearchStrings(string partNumber)
		{
			//Removes whitespace from partnumber			
			var partNumberCopy = Regex.Replace(partNumber, @"\s+", String.Empty);
			// All-whitespace input gives a single empty search string.
			if (partNumberCopy.Length == 0)
			{
				return new List<string> { "" };
			}
			List<string> results = new List<string>();

			//gathers all the first letters in the string. eg CLLL2156ZC - CLLL will be saved for later as this will be the start of all searchstrings.
			string startSearchString = string.Empty;
			// Leading letters become a prefix put before every later search string; a wholly
			// alphabetic part number returns just itself.
			while (Char.IsLetter(partNumberCopy[0]))
			{
				startSearchString += partNumberCopy[0].ToString();
				partNumberCopy = partNumberCopy.Remove(0, 1);
				if (partNumberCopy.Length == 0)
				{
					return new List<string>() { startSearchString };
				}
			}

			bool searchWithStart = startSearchString.Length != 0 ? true : false;
			// Example "CLLM2167ZC": prefix CLLM, atoms 2167 ; ZC, giving CLLM2167ZC, 2167ZC,
			// CLLM2167, 2167.
			var partNumberAtoms = GetPartNumberAtoms(partNumberCopy);

			//merge all items into a single group from last to first.
			while (partNumberAtoms.Count > 0)
			{
				string searchString = string.Concat(partNumberAtoms.ToArray());
				//stop once the search string is shorter than 2 characters; single characters aren't valid search strings, but still follow the start, eg AB+1.
				if (searchString.Length < 2)
				{
					if (searchWithStart)
					{
						results.Add(startSearchString + searchString);
					}
					break;
				}
				if (searchWithStart)
				{
					string startPlusSearchStr = startSearchString + searchString;
					//Add start+searchstring eg CLLL+2156ZC
					results.Add(startPlusSearchStr);
				}
				results.Add(searchString);
				partNumberAtoms.RemoveAt(partNumberAtoms.Count - 1);
			}
			return results;
		}
	}
}
