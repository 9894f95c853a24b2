using System;
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
	/// <summary>
	/// Used to record any extra files that a script might use, so the C# source
	/// can be inspected to see what other file resources we need to include.
	/// Any instances of useful quoted strings that wouldn't otherwise be
	/// recorded by the symbols.
	/// </summary>
	internal class AdditionalFileRegistration
	{
		private readonly SymbolTable m_symbols;

		public AdditionalFileRegistration(SymbolTable symbols)
		{
			m_symbols = symbols;
		}

		/// <summary>
		/// To be called from built-in functions to attempt to find a filename that might be used.
		/// </summary>
		public void RecordPossibleBuiltInFunctionFileUse(CodeExpression filenameExpression)
		{
			if (TryGetFilename(filenameExpression, out string filename))
			{
				RecordFileUse(filename);
			}
		}

		/// <summary>
		/// To be called when fopen is used to record files for read.
		/// </summary>
		public void RecordFopenPossibleFileUse(CodeExpression filenameExpression, CodeExpression modeExpression)
		{
			bool IsPossibleRead()
			{
				// A mode that isn't constant can't be ruled out as a read, so it is treated as a
				// possible read and the file is recorded.
				return !modeExpression.IsConst() || modeExpression.UnwrapConstString() == "r";
			}

			if (IsPossibleRead())
			{
				RecordPossibleBuiltInFunctionFileUse(filenameExpression);
			}
		}

		/// <summary>
		/// To be called on a quoted string, to record if it looks like a file.
		/// </summary>
		public void RecordQuotedStringPossibleFileUse(string value)
		{
			if (!PathUtils.IsPathValid(value))
			{
				return;
			}

			// Any valid path would match too many ordinary strings, so only the listed image and
			// programming-file extensions count.
			if (!PathUtils.HasAnyExtension(value, ExtensionsForStringSuggestions))
			{
				return;
			}

			RecordFileUse(value);
		}

		/// <summary>
		/// To be called for variable initialisers, to record if there might be any filenames being given.
		/// </summary>
		public void RecordVariableInitialiserPossibleFileUse(CodeExpression initialiserExpression)
		{
			if (!TryGetFilename(initialiserExpression, out string filename))
			{
				return;
			}

			// Unlike built-in function arguments, an initialiser may be any string, so the
			// extension filter is applied here as well.
			if (!PathUtils.HasAnyExtension(filename, ExtensionsForStringSuggestions))
			{
				return;
			}

			RecordFileUse(filename);
		}

		/// <summary>
		/// The match is on the end of the name, so "board.svf" is recorded and "board.txt" is not.
		/// </summary>
		public static readonly string[] ExtensionsForStringSuggestions =
		{
			".bmp",
			".emf",
			".gif",
			".jpeg",
			".jpg",
			".png",
			".tif",
			".tiff",
			".bin",
			".bit",
			".jam",
			".hex",
			".s19",
			".sre",
			".srec",
			".stapl",
			".stp",
			".svf",
		};

		private void RecordFileUse(string filename)
		{
			m_symbols.RecordFileUse(filename);
		}

		/// <summary>
		/// Evaluates a compile-time const quoted string for a filename.
		/// </summary>
		private static bool TryGetFilename(CodeExpression expression, out string filename)
		{
			filename = null;
			// Only a constant string can be known at compile time, so anything else is left
			// unrecorded.
			if (!IsConstantString(expression))
			{
				return false;
			}

			// Use UnwrapConstString to avoid getting the position of this string
			// expression as a filename, as recording this as a string isn't what
			// we're doing here.
			string strValue = expression.UnwrapConstString().Value;
			// An invalid path records nothing and leaves filename null.
			if (!PathUtils.IsPathValid(strValue))
			{
				return false;
			}

			filename = strValue;
			return true;
		}

		private static bool IsConstantString(CodeExpression expression)
		{
			return (expression.GetXJEaseType() == ExpressionType.String && expression.IsConst());
		}
	}
}
