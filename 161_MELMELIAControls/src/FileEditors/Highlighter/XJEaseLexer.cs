using System;
using System.Text;
using System.Collections.Generic;


namespace MELMELIA.Controls.FileEditors.Highlighter
{
	//XJEase lexer implementation
	internal class XJEaseLexer : ILanguageLexer
	{
		#region Predefined character sets
		private static readonly CharacterSet Whitespace = new CharacterSet(" \t");
		private static readonly CharacterSet Operators = new CharacterSet("%^&*()-+=|{}[]:;<>,/?!.~'");
		/// <summary>
		/// The extra-chars flag lets bytes 128 and above start and continue identifiers, so
		/// multibyte UTF-8 names lex as one word.
		/// </summary>
		private static readonly CharacterSet WordStart = CharacterSet.Union(CharacterSet.Letters, new CharacterSet("_", true));
		private static readonly CharacterSet Word = CharacterSet.Union(CharacterSet.Alphanumerics, new CharacterSet("_", true));
		private static readonly CharacterSet Hex = new CharacterSet("0123456789abcdefABCDEF");
		private static readonly CharacterSet Binary = new CharacterSet("01");
		#endregion

		#region State enumerations
		private enum NumberState
		{
			Base10,
			Hex,
			Binary,
			HadZero,
		}

		/// <summary>
		/// State of Follow Line Function analysis.
		/// </summary>
		private enum FLF
		{
			Start,
			Name,
			NameWhitespace,
			B1, // Bracket before
			B2, // Bracket after
			B3, //Bracket inside
			TrailingWhitespace,
			TrailingComment1, // slash
			TrailingComment2, // first star
			TrailingComment3, // second star
		}

		/// <summary>
		/// Styles produced by the lexer
		/// </summary>
		private enum SCE
		{
			Default = 0,
			Comment = 1,
			CommentLine = 2,
			CommentDoc = 3,
			Number = 4,
			Type = 5,
			String = 6,
			Character = 7,
			Operator = 10,
			Identifier = 11,
			UnterminatedString = 12,
			CommentLineDoc = 15,
			ProgramControl = 16,
			Builtin = 17,
		}
		#endregion

		private HashSet<string> m_types;
		private HashSet<string> m_controls;
		private HashSet<string> m_builtins;
		private HashSet<string> m_startfold;
		private HashSet<string> m_startfoldonce;
		private HashSet<string> m_stopfold;

		/// <summary>
		/// Keyword list indexes passed to SetKeywords; each list is read as one space-separated
		/// string.
		/// </summary>
		public const int Types = 0;
		public const int Controls = 1;
		public const int Builtins = 2;
		public const int StartFold = 3;
		public const int StartFoldOnce = 4;
		public const int StopFold = 5;

		public void SetKeywords(Func<int, string> listToKeywords)
		{
			HashSet<string> make(int list)
			{
				// Splitting on single spaces means doubled spaces add an empty string to the set,
				// which never matches an identifier.
				return new HashSet<string>(listToKeywords(list).Split(' '));
			}

			m_types = make(Types);
			m_controls = make(Controls);
			m_builtins = make(Builtins);
			m_startfold = make(StartFold);
			m_startfoldonce = make(StartFoldOnce);
			m_stopfold = make(StopFold);
		}

		/// <summary>
		/// Determine the next styling state, given a pending buffer position
		/// </summary>
		/// <param name="bytes">Source text, one byte per code point</param>
		/// <param name="n">Position of the character starting the new token</param>
		/// <param name="ns">Number state, set when a number starts</param>
		private SCE GetNewState(byte[] bytes, int n, ref NumberState ns)
		{

			// Nothing remains at or past the end, which yields Default.
			int remlen = bytes.Length - n;

			//	If we have remaining text, do stuff with it
			if (remlen > 0)
			{
				//	Get the latest character
				byte b = bytes[n];

				//	Start of a number
				if (CharacterSet.Digits[b])
				{
					// A leading zero is kept apart so a following b/B or x/X can switch to binary
					// or hex.
					if (b == (byte)'0')
					{
						ns = NumberState.HadZero;
					}
					else
					{
						ns = NumberState.Base10;
					}
					return SCE.Number;
				}

				//	Start of an identifier
				if (WordStart[b])
				{
					return SCE.Identifier;
				}

				//	Comment beginnings
				if (b == (byte)'/')
				{
					//	Make sure we have at least 1 more character
					if (remlen > 1)
					{
						//	C style comment
						if (bytes[n + 1] == (byte)'*')
						{
							//	If possible, make this into doc
							//	/*** or /*!
							if (remlen > 2)
							{
								if (bytes[n + 2] == (byte)'*' || bytes[n + 2] == (byte)'!')
								{
									return SCE.CommentDoc;
								}
							}
							return SCE.Comment;
						}

						//	Line comments //
						if (bytes[n + 1] == '/')
						{
							// With only "//" left there is no third byte to test for a doc marker.
							if (remlen == 2)
							{
								return SCE.CommentLine;
							} //	Documentation tokens ////
							else if (bytes[n + 2] == '/')
							{
								//	////
								if (remlen > 3 && bytes[n + 3] == '/')
								{
									return SCE.CommentLine;
								}
								else //	///
								{
									return SCE.CommentLineDoc;
								}
							} //	Documentation token //!
							else if (bytes[n + 2] == '!')
							{
								return SCE.CommentLineDoc;
							} //	Not doc comment //
							else
							{
								return SCE.CommentLine;
							}
						}
					}
				}

				//	String literals
				if (b == '\"')
				{
					return SCE.String;
				}

				//	Characters
				if (b == '\'')
				{
					return SCE.Character;
				}

				//	Operators
				if (Operators[b])
				{
					return SCE.Operator;
				}
			}
			return SCE.Default;
		}

		/// <summary>
		/// Colourise a string of bytes.
		/// </summary>
		/// <param name="text">Data to colour, one <see cref="byte"/> per code point.</param>
		/// <param name="initStyle">Initial style</param>
		/// <param name="initLineStart">Whether the first character is the start of the line</param>
		public IEnumerable<Token> Colour(byte[] text, int initStyle, bool initLineStart)
		{

			//	Number state machine
			NumberState numState = NumberState.Base10;

			//	Set if this code point is a newline in any style.
			bool isLineEnd = false;

			//	Set when the previous code point was a newline.
			bool wasLineEnd = initLineStart;

			//	List of colour ranges to be applied when we're done
			ICollection<Token> tokens = new List<Token>();

			//	The start of this token
			int tokenStart = 0;

			//	Current colouring state
			SCE state = (SCE)initStyle;

			//	Pointer in text to current position
			int i = 0;

			//	Loop over each character in the string
			//	We do not use foreach as we will modify i from time to time
			while (i < text.Length)
			{
				//	Current character
				byte text_i = text[i];

				//	If we're an unterminated string we have to keep going or we stop everything
				if (wasLineEnd && state == SCE.String)
				{
					// A string still open at a line start is split so each line becomes its own
					// token, while staying in String state.
					EndToken();
					state = SCE.String;
				}

				//	Set end of line flag
				isLineEnd = text_i == (byte)10 || text_i == (byte)13;

				//	Depending on the current state we do things
				switch (state)
				{
					//	Operators don't help us much
					case SCE.Operator:
						{
							EndToken();
							break;
						}

					//	Number parsing depends on the state we're in, make sure we're valid
					case SCE.Number:
						{
							bool isValid = false;

							switch (numState)
							{
								case NumberState.HadZero:
									{
										//	Accept b,B binary indicator
										if (text_i == (byte)'b' || text_i == (byte)'B')
										{
											numState = NumberState.Binary;
											isValid = true;
										} //	Accept x,X hex indicator
										else if (text_i == (byte)'x' || text_i == (byte)'X')
										{
											numState = NumberState.Hex;
											isValid = true;
										}
										else
										{
											// After a lone zero anything but another digit ends
											// the number, so "0" followed by ';' is a one-digit
											// token.
											isValid = CharacterSet.Digits[text_i];
											numState = NumberState.Base10;
										}
										break;
									}
								case NumberState.Binary:
									{
										isValid = Binary[text_i];
										break;
									}
								case NumberState.Base10:
									{
										isValid = CharacterSet.Digits[text_i];
										break;
									}
								case NumberState.Hex:
									{
										isValid = Hex[text_i];
										break;
									}
							}

							//	If it's valid, move to the next, else end the token
							if (!isValid)
							{
								EndToken();
							}

							break;
						}

					//	For identifiers, check if the identifier ends partway through and ends the token
					case SCE.Identifier:
						{
							if (!Word[text_i])
							{
								// Identifier text is decoded as UTF-8 because high bytes count as
								// word characters.
								string id = Encoding.UTF8.GetString(text, tokenStart, i - tokenStart);
								if (m_types.Contains(id))
								{
									state = SCE.Type;
								}
								else if (m_controls.Contains(id))
								{
									state = SCE.ProgramControl;
								}
								else if (m_builtins.Contains(id))
								{
									state = SCE.Builtin;
								}
								EndToken();
							}
							break;
						}

					//	Multline comments being with /* and end with */
					case SCE.Comment:
					case SCE.CommentDoc:
						{
							// Making sure we don't go out of bounds of the array
							if (i + 1 < text.Length)
							{
								if (text_i == (byte)'*' && text[i + 1] == (byte)'/')
								{
									i = i + 2;
									EndToken();
								}
							}
							break;
						}

					//	Single line comments - if the previous character ended the line, end the token
					case SCE.CommentLine:
					case SCE.CommentLineDoc:
						{
							if (wasLineEnd)
							{
								EndToken();
							}
							break;
						}

					//	Strings require escape sequences if they're within a group or contain certain characters
					case SCE.String:
						{
							//	Strings can't span lines
							if (isLineEnd)
							{
								// A line end inside quotes turns the token into
								// UnterminatedString, which then ends after the line break.
								state = SCE.UnterminatedString;
							}
							else if (text_i == (byte)'\\')
							{
								// Only \", \' and \\ are skipped as escapes, so an escaped quote
								// does not close the literal.
								if (i + 1 < text.Length && (text[i + 1] == (byte)'\"' || text[i + 1] == (byte)'\'' || text[i + 1] == (byte)'\\'))
								{
									i += 1;
								}
							}
							else if (text_i == (byte)'\"')
							{
								i += 1;
								EndToken();
							}
							break;
						}

					//	Character literals similar to strings
					case SCE.Character:
						{
							//	Strings can't span lines
							if (isLineEnd)
							{
								state = SCE.UnterminatedString;
							}
							else if (text_i == (byte)'\\')
							{
								if (i + 1 < text.Length && (text[i + 1] == (byte)'\"' || text[i + 1] == '\'' || text[i + 1] == '\\'))
								{
									i += 1;
								}
							}
							else if (text_i == (byte)'\'')
							{
								i += 1;
								EndToken();
							}
							break;
						}

					//	Unterminated strings end after the line end
					case SCE.UnterminatedString:
						{
							if (wasLineEnd)
							{
								EndToken();
							}
							break;
						}
				}

				//	If we're on \r followed by \n, skip \n before colouring
				if (isLineEnd && i + 1 < text.Length && text_i == (byte)13 && text[i + 1] == (byte)10)
				{
					i += 1;
				}

				// New token
				if (state == SCE.Default)
				{
					SCE ns = GetNewState(text, i, ref numState);
					//	If what we're currently doing is different what we should be doing, end the token
					if (ns != state)
					{
						// EndToken sets state to Default, so the new state is assigned only after
						// it.
						EndToken();
					}
					//	If new state is comment, skip the slash of the opening /*
					if (ns == SCE.Comment)
					{
						i += 1;
					}
					state = ns;
				}

				wasLineEnd = isLineEnd;
				isLineEnd = false;
				// The final token always closes at text.Length, so every byte up to the end is
				// covered.
				if (i + 1 >= text.Length)
				{
					i = text.Length;
					EndToken();
					break;
				}
				else
				{
					i += 1;
				}
			}

			return tokens;

			//	End the current token
			void EndToken()
			{
				//	Don't split empty tokens
				if (tokenStart != i)
				{
					Token t = new Token(tokenStart, i, (int)state);
					(tokens as List<Token>)?.Add(t);
					tokenStart = i;
				}
				state = SCE.Default;
			}
		}

		//	Follow line function
		private bool IsFollowingLineFunction(byte[] text, ref int bufPos)
		{
			//	Start out at the start
			FLF state = FLF.Start;

			int curPos = bufPos;
			int modStart = 0;

			//	Local function for comparing character sequences to keywords
			bool compare(string keyword)
			{
				// Matches only when the word from modStart ends right at curPos, so "LOCALX" does
				// not count as LOCAL.
				if (modStart + keyword.Length != curPos)
				{
					return false;
				}

				for (int i = 0; i < keyword.Length; i++)
				{
					if (keyword[i] != (char)text[modStart + i])
					{
						return false;
					}
				}

				return true;
			}

			//	Set once a LOCAL, INTERNAL or GLOBAL modifier has been seen
			bool htl = false;
			while(true)
			{
				//	Useful variable stuff
				byte cure = text[curPos];
				byte next = curPos + 1 < text.Length ? text[curPos + 1] : (byte)0;
				// The last byte of the buffer counts as a line end, so the scan always stops
				// inside the array.
				bool islineend = (cure == 13 && next == 10) || cure == 10 || curPos == text.Length - 1;
				switch (state)
				{
					//	Should be a name here
					case FLF.Start:
						{
							//	If line end, not found
							if (islineend)
							{
								return false;
							} //	If we're whitespace, nom nom, ignore us
							else if (Whitespace[cure])
							{
								//	Do nothing
							} //	If we're word start, we continue
							else if (WordStart[cure])
							{
								if (!htl)
								{
									// After a modifier, modStart is kept at the modifier, so a
									// second LOCAL etc. is not matched again.
									modStart = curPos;
								} //	We've got a word
								state = FLF.Name;
							} //	Anything else is no good
							else
							{
								return false;
							}
							break;
						}

					//	If we're in a name, continue until whitespace or (
					case FLF.Name:
						{
							//	End of the line? Not a function then
							if (islineend)
							{
								return false;
							} //	If we're a space, check for a few special values first
							else if (Whitespace[cure])
							{
								//	In the case of LOCAL, INTERNAL or GLOBAL we haven't found the function yet, but continue
								if (compare("LOCAL") || compare("INTERNAL") || compare("GLOBAL"))
								{
									htl = true;
									state = FLF.Start;
								} //	Otherwise we've found the end of the function name, just whitespace after it
								else
								{
									state = FLF.NameWhitespace;
								}
							} //	If it's a left brace, we've found an(other) arguments list
							else if (cure == (byte)'(')
							{
								state = FLF.B1;
							} //	If it's not a word character, we're out of the function name.
							else if (!Word[cure])
							{
								return false;
							}
							break;
						}

					//	State we're in while processing whitespace after function name
					case FLF.NameWhitespace:
						{
							//	If line end, not found
							if (islineend)
							{
								return false;
							} //	Cycle over lots of whitespace
							else if (Whitespace[cure])
							{
								//	Do nothing
							} //	If we're left brace, move to bracket consumption state
							else if (cure == (byte)'(')
							{
								state = FLF.B1;
							} //	Anything else is not a function
							else
							{
								return false;
							}
							break;
						}

					//	Eat up bracket preceding argument list
					case FLF.B1:
						{
							//	Invalid line end
							if (islineend)
							{
								return false;
							} //	Found end of bracket, continue to next state
							else if (cure == (byte)')')
							{
								state = FLF.B2;
							}
							break;
						}

					//	Eat up whitespace following the first bracket to locate possible 2nd argument
					case FLF.B2:
						{
							//	Invalid line end
							if (islineend)
							{
								return false;
							} //	If we run into a left brace, we've found a 2nd bracket to consume
							else if (cure == (byte)'(')
							{
								state = FLF.B3;
							} //	Chromp through any whitespace, anything else is not a function
							else if (!Whitespace[cure])
							{
								return false;
							}
							break;
						}

					//	Consume the 2nd bracket
					case FLF.B3:
						{
							//	Not a function if we hit text end
							if (islineend)
							{
								return false;
							} //	If we find another right brace, consume any trailing whitespace/comments
							else if (cure == (byte)')')
							{
								state = FLF.TrailingWhitespace;
							}
							break;
						}

					//	Consume whitespace following the arguments list, 
					case FLF.TrailingWhitespace:
						{
							//	If we hit end of line, it's doneski
							if (islineend)
							{
								// Two bracket groups and only trailing whitespace make this a
								// function header line.
								bufPos = curPos;
								return true;
							} //	If we hit a slash, it might be start of comment
							else if (cure == (byte)'/')
							{
								state = FLF.TrailingComment1;
							} //	Cycle over whitespace, no other input is expected
							else if (!Whitespace[cure])
							{
								return false;
							}

							break;
						}

					//	After a slash following whitespace after arguments. If this isn't the start of a comment, it doesn't work
					case FLF.TrailingComment1:
						{
							//	If we end or next is a slash, doesn't count
							if (islineend || cure == (byte)'/')
							{
								bufPos = curPos;
								return true;
							} //	If we hit a star, we've now definitely got a comment
							else if (cure == (byte)'*')
							{
								state = FLF.TrailingComment2;
							} //	No other inputs are expected
							else
							{
								return false;
							}
							break;
						}

					//	Consume a trailing comment. Use a weird little 3-state machine to track the position of the star we use to find the end of the comment
					case FLF.TrailingComment2:
						{
							//	If we end, ignore any end of comment we have
							if (islineend)
							{
								bufPos = curPos;
								return true;
							} //	If we hit a star, increment the end-star variable
							else if (cure == (byte)'*')
							{
								state = FLF.TrailingComment3;
							}
							break;
						}

					//	This state provides the second slot of the end-of-comment star
					case FLF.TrailingComment3:
						{
							// If we're on a slash, we can end the comment
							if (islineend)
							{
								bufPos = curPos;
								return true;
							}
							else if (cure == (byte)'/')
							{
								state = FLF.TrailingWhitespace;
							} //	But if we're completely open, we lose the end-star
							else
							{
								state = FLF.TrailingComment2;
							}
							break;
						}
				}

				curPos++;
			}
		}

		/// <summary>
		/// Analyses colour ranges and source text for fold points like { and } for methods and if statements, etc.
		/// </summary>
		/// <param name="text">Source text, one byte per code point</param>
		/// <param name="initLine">Line number we're operating from</param>
		/// <param name="initLevel">Absolute fold level we're operating from, BaseFoldLevel will be applied because Scintilla understands mental representations of fold levels!</param>
		/// <param name="tokens">The result of a previous call to Colour for these source code points</param>
		public IEnumerable<LineInfo> Fold(byte[] text, int initLine, int initLevel, IEnumerable<Token> tokens)
		{
			//	List of changes to make to folding characteristics etc
			IList<LineInfo> opList = new List<LineInfo>();

			//	Note starting line in our first pass through Scintilla
			int curLine = initLine;

			//	Level of nest
			int curLevel = initLevel;
			// Negative levels, e.g. when the start line had no fold level set, are clamped to
			// zero.
			if (curLevel < 0)
			{
				curLevel = 0;
			}

			//	Following function level, we're counting function calls
			int follLev = curLevel;

			//	Get the document length
			int numChars = text.Length;

			//	Used to find newlines
			bool newLine = true;

			//	Token range enumeration
			IEnumerator<Token> tokenEnum = tokens.GetEnumerator();
			// Tokens are assumed sorted by position and walked in step with the text.
			bool tokenValid = tokenEnum.MoveNext();
			int numNonWhitespace = 0;

			//	For each character...
			for (int i = 0; i < numChars; i++)
			{
				//	Characters of interest
				byte ch = text[i];
				byte chNext = i + 1 < numChars ? text[i + 1] : (byte)0;

				//	Iterate over tokens until token end is > current location
				while (tokenValid && tokenEnum.Current.End <= i)
				{
					tokenValid = tokenEnum.MoveNext();
				}

				//	Current style, defaults to 0, which is default style, which is whitespace etc, so whatever
				SCE style = tokenValid ? (SCE)tokenEnum.Current.Style : SCE.Default;

				bool isLineEnd = (ch == (byte)13 && chNext == (byte)10) || ch == (byte)10 || i == numChars - 1;

				//	Track non-whitespace on a line so we can support things like
				//	FALSE // *ignoreme*
				//	INTERNAL_FUNCTION() // *ignoreme*
				//	{
				//		// ...
				//		// *ignoreme*
				//	}
				if (!isLineEnd && !Whitespace[ch])
				{
					numNonWhitespace++;
				}

				//	If the character we're looking at is a newline...
				if (newLine)
				{	//	On a new line...
					//	Reset the non-whitespace counter
					numNonWhitespace = 0;

					//	Consume any subsequent newlines as regular whitespace
					newLine = false;

					//	If we're outside a comment, we get all f-f-f-fancy and check for function calls
					switch (style)
					{
						case SCE.Comment:
						case SCE.CommentDoc:
							//	Nope
							break;
						default:
							{
								//	Check whether we're a followable line
								//	of the form
								//	<stuff> <brackets> <brackets> { or whatever the do-stuff token is!
								if (IsFollowingLineFunction(text, ref i))
								{
									//	Stuff we do inside this function will be a fold point inside us!
									numNonWhitespace++;
									// A function header line resets nesting: it sits at level 0
									// and its body at level 1.
									curLevel = 0;
									follLev = 1;

									//	Decrement i to process the line end the above check stopped on
									i -= 1;

									//	Move to next line
									continue;
								}
								break;
							}
					}
				}

				//	At the end of a line, record its fold information
				if (isLineEnd)
				{
					// Lines with nothing but whitespace are never headers, even if a fold opens on
					// them.
					LineInfo op = new LineInfo(curLine, curLevel, false, follLev > curLevel && numNonWhitespace > 0);
					opList.Add(op);

					//	Increment everything now we're at a new line
					curLine++;
					curLevel = follLev;

					newLine = true;

					//	Consume subsequent \n
					if (ch == (byte)13 && chNext == (byte)10)
					{
						i += 1;
					}
				}
				//	If we're on a keyword token...
				else if (style == SCE.ProgramControl)
				{
					//	Extract the keyword
					string id = Encoding.UTF8.GetString(text, tokenEnum.Current.Start, tokenEnum.Current.End - tokenEnum.Current.Start);
					// Jumps to the keyword's last byte so its other bytes are not looked at again.
					i = tokenEnum.Current.End - 1;

					//	One time start fold bracket
					if (m_startfoldonce.Contains(id))
					{
						// A once-only opener raises the level only if nothing on this line has
						// raised it yet, so several on one line open a single fold.
						if (follLev <= curLevel)
						{
							follLev += 1;
						}
					} //	Start fold bracket
					else if (m_startfold.Contains(id))
					{
						follLev += 1;
					} //	Stop fold bracket
					else if (m_stopfold.Contains(id))
					{
						follLev -= 1;
						// Extra closers cannot push the level below zero.
						if (follLev < 0)
						{
							follLev = 0;
						}
					}
				}
			}

			return opList;
		}
	}
}
