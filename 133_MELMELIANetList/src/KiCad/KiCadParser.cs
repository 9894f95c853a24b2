using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.KiCad
{
	/// <summary>
	/// KiCad netlist parser (S-expressions).
	/// </summary>
	internal class KiCadParser: NetListParserBase
	{
		public override string FormatDescription => "KiCad";
		public override bool IsBomCapable => true;

		public override void Parse( IIoContext ioContext, string filename, NCBoard board )
		{
			base.Parse( ioContext, filename, board );

			using var lexer = m_lexer = new SExprLexer( ioContext, filename );

			try
			{
				// Expect (export
				ExpectOpen();
				ExpectToken( SExprToken.Export );

				ParseExpressions( ParseTopLevelExpression );

				// Handlers track every bracket through m_depth, so any value other than zero means
				// the file's brackets do not match.
				if( m_depth != 0 )
				{
					throw new ParseException( "Unbalanced brackets" );
				}

				CreateNetlist();
			}
			catch( ParseException e ) when( e.Location.IsEmpty )
			{
				throw new ParseException( lexer.CurrentLocation, e.Message, e );
			}
		}

		/// <summary>
		/// Runs only after the whole file is read, because components, library parts and nets can
		/// appear in any order. Components are registered first so that pins on nets and
		/// unconnected pins resolve to them.
		/// </summary>
		private void CreateNetlist()
		{
			foreach( Component comp in m_components )
			{
				GetComponent( comp.Reference, comp.Value );
			}

			foreach( Net net in m_nets )
			{
				// Nets with fewer than two pins have no effect, and are ignored
				if( net.Pins.Count >= 2 )
				{
					NCNet xjNet = GetNet( net.Name );

					foreach( PinRef pinRef in net.Pins )
					{
						NCComponent xjComp = GetComponent( pinRef.CompRef );
						CreatePin( xjNet, xjComp, pinRef.PinNum );
					}
				}
			}

			foreach( Component comp in m_components )
			{
				// Calling GetComponent again fetches the component already registered in the first
				// loop.
				NCComponent xjComp = GetComponent( comp.Reference );

				ComponentBomData bom = comp.Bom;

				// A component whose library part is not in the file keeps only its own BOM data
				// and gets no unconnected pins.
				if( m_parts.TryGetValue( comp.PartRef, out Part part ) )
				{
					// Look up the part from which this component is derived, and use it to merge in the base BOM data
					bom = bom.Combine( part.Bom, true );

					foreach( string pin in part.Pins )
					{
						// Create unconnected pins for any that are listed in the part but missing from the netlist
						if( !xjComp.Pins.ContainsKey( pin ) )
						{
							xjComp.AddNotConnectedPin( new NCPin( pin ) );
						}
					}
				}

				BomBuilder.Add( comp.Reference, bom );
			}
		}

#pragma warning disable CA1002 // Do not expose generic lists
		private readonly List<Component> m_components = new List<Component>();

		private readonly Dictionary<LibPartKey, Part> m_parts = new Dictionary<LibPartKey, Part>();

		private readonly List<Net> m_nets = new List<Net>();
#pragma warning restore CA1002 // Do not expose generic lists

		private SExprLexer m_lexer;
		private int m_depth;

		private void ParseTopLevelExpression( SExprToken expr )
		{
			// Format is:
			//
			// (export (version 1.0)
			//   (design (source "path to design") (company "designer") ...)
			//	 (components ...)
			//   (libparts ...)
			//   (libraries ...)
			//   (nets ...))
			//
			// We only care about the version, parts, components and nets

			switch( expr )
			{
				case SExprToken.Components: // (components <list of comp>)
					ParseList( SExprToken.Comp, ParseComponent );
					break;

				case SExprToken.LibParts: // (libparts <list of parts>)
					ParseList( SExprToken.LibPart, ParseLibPart );
					break;

				case SExprToken.Nets: // (nets <list of nets>)
					ParseList( SExprToken.Net, ParseNet );
					break;

				// The version number is consumed but not checked, so any version is accepted.
				case SExprToken.Version: // (version N)
					// The version number is read past without being stored.
					m_lexer.NextToken(); // Skip over the number
					ExpectClose();
					break;

				default:
					SkipExpression();
					break;
			}
		}

		private void ParseComponent()
		{
			// Format is:
			//
			// (comp (ref "<REF>")
			//   (value "<VALUE>")
			//   (footprint <FOOTPRINT>)
			//   (tstamp "date code")
			//   (property (name "key") (value "value")) (repeatable?)
			//   (fields (field (name "key") "value") (repeatable?))
			//   (libsource (lib "<lib>") (part "<lib part name>") (description "description"))
			//   (sheetpath (names "<sheet names>") (tstamps "sheet tstamps"))
			//   (tstamps "tstamps list")
			//   (source "path")
			//   (uri "uri")
			//   (tool "tool name"))
			//
			// We only care about the ref, value, fields, properties and libsource

			string reference = null;
			string value = null;
			string library = null;
			string part = null;

			var bomBuilder = new ComponentBomData.Builder();

			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Ref:
						reference = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Value:
						value = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Fields: // (fields (field (name N) V) ...)
						ParseFields( bomBuilder );
						break;

					case SExprToken.Property:
						(string key, string propertyValue) = ParseProperty();
						AddBomValue( bomBuilder, key, propertyValue );
						break;

					case SExprToken.LibSource:
						(library, part) = ParseLibSource();
						break;

					default:
						SkipExpression();
						break;
				}
			} );

			// A component is kept only when it has a reference and a full library source;
			// otherwise it is dropped without an error. A missing value becomes an empty string.
			if( reference != null && library != null && part != null )
			{
				m_components.Add( new Component( reference, value ?? "",
					new LibPartKey( library, part ),
					bomBuilder.Build() ) );
			}
		}

		/// <returns>(Name, Value)</returns>
		private (string name, string value) ParseProperty()
		{
			// Format is:
			//
			// (property (name N) (value V))

			string key = null;
			string value = null;

			// Only name and value may appear inside a property; any other entry is treated as an
			// error.
			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Name:
						key = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Value:
						value = ParseIdentifier();
						ExpectClose();
						break;

					default:
						throw UnexpectedTokenException( "name or value" );
				}
			} );

			return (key, value);
		}

		/// <returns>(lib, part)</returns>
		private (string lib, string part) ParseLibSource()
		{
			// Format is:
			//
			// (libsource (lib "<lib>") (part "<lib part name>") (description "description"))

			string lib = null;
			string part = null;

			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Lib:
						lib = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Part:
						part = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Description:
						SkipExpression();
						break;

					default:
						throw UnexpectedTokenException( "lib, part or description" );
				}
			} );

			return (lib, part);
		}

		private void ParseLibPart()
		{
			// Format is:
			//
			// (libpart (lib "<lib>") (part "<lib part name>")
			//   (aliases ...)
			//   (fields ...)
			//   (pins ...))

			string library = null;
			string name = null;
			List<string> pins = null;

			var bomBuilder = new ComponentBomData.Builder();

			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Pins:
						pins = ParsePins();
						break;

					case SExprToken.Lib:
						library = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Part:
						name = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Fields:
						ParseFields( bomBuilder );
						break;

					default:
						SkipExpression();
						break;
				}
			} );

			// The last libpart wins when library and name repeat. A part with no pins list gets an
			// empty list, so CreateNetlist can still loop over its pins.
			if( library != null && name != null )
			{
				var part = new Part( library, name, pins ?? new List<string>(), bomBuilder.Build() );
				m_parts[ part.Key ] = part;
			}
		}

		private List<string> ParsePins()
		{
			var pins = new List<string>();

			ParseList( SExprToken.Pin, () =>
			{
				// Each pin is:
				//
				// (pin (num "2") (name "IO3_P1") (type "passive"))

				ExpectOpen();
				// Only the pin number is read. SkipExpression then consumes the rest of the pin,
				// the name and type entries, up to the pin's own closing bracket.
				ExpectToken( SExprToken.Num );
				pins.Add( ParseIdentifier() );
				ExpectClose();
				// This also consumes the pin's closing bracket, balancing the open counted by
				// ParseList.
				SkipExpression();
			} );

			return pins;
		}

		private void ParseNet()
		{
			// Format is:
			//
			// (net (code "14") (name "KICADNETNAME")
			//   (node (ref "J1") (pin "2") (pintype "passive"))
			//   (node (ref "R3") (pin "1") (pintype "passive"))
			//   (node (ref "R2") (pin "1") (pintype "passive")))

			string name = null;
			var pins = new List<PinRef>();

			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Name:
						name = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Node:
						pins.Add( ParseNode() );
						break;
					
					default:
						SkipExpression();
						break;
				}
			} );

			// A net may be added with a null name, but CreateNetlist only uses nets with at least
			// two pins.
			var net = new Net( name, pins );
			m_nets.Add( net );
		}

		private PinRef ParseNode()
		{
			string compRef = null;
			string pinNum = null;

			ParseExpressions( expr =>
			{
				switch( expr )
				{
					case SExprToken.Ref:
						compRef = ParseIdentifier();
						ExpectClose();
						break;

					case SExprToken.Pin:
						pinNum = ParseIdentifier();
						ExpectClose();
						break;

					default:
						SkipExpression();
						break;
				}
			} );

			// A node must name both a component and a pin to be connected, so an incomplete node
			// stops the parse.
			if( compRef == null || pinNum == null )
			{
				throw new ParseException( "Incomplete pin reference" );
			}

			return new PinRef( compRef, pinNum );
		}

		private void ParseFields( ComponentBomData.Builder bomBuilder )
		{
			// (fields (field (name N) V) ...)

			ParseList( SExprToken.Field, () =>
			{
				ExpectOpen();
				ExpectToken( SExprToken.Name );
				string key = ParseIdentifier();
				ExpectClose();

				// In a field the value is written directly after the name expression, with no
				// brackets, as in (field (name N) V).
				string value = m_lexer.ReadIdentifier();
				if( value == null )
				{
					// A field may have a name but no value, in which case its closing bracket has
					// already been read.
					if( m_lexer.RawText != SExprToken.Close.ToLiteral() )
					{
						throw UnexpectedTokenException( "symbol or number" );
					}

					m_depth--;
					return;
				}

				AddBomValue( bomBuilder, key, value );

				ExpectClose();
			} );
		}

		private void AddBomValue( ComponentBomData.Builder bomBuilder, string key, string value )
		{
			// A field or property might be missing its name or value
			if( key != null && value != null )
			{
				bomBuilder.Add( BomFields[ key ], value );
			}
		}

		private string ParseIdentifier()
		{
			// Throws when the next token is not a symbol or number, so callers never get null
			// back.
			return m_lexer.ReadIdentifier() ?? throw UnexpectedTokenException( "symbol or number" );
		}

		/// <summary>
		/// Every item in the list must start with expectedItem. Any other keyword is an error
		/// instead of being skipped.
		/// </summary>
		private void ParseList( SExprToken expectedItem, Action parseAction )
		{
			ParseExpressions( expr =>
			{
				if( expr == expectedItem )
				{
					parseAction();
				}
				else
				{
					throw UnexpectedTokenException( expectedItem.ToLiteral() );
				}
			} );
		}

		/// <summary>
		/// Parses a list of expressions until a closing bracket is found. This is the low level implementation.
		/// </summary>
		/// <param name="expressionHandler">A function that can parse expressions, such as a switch
		/// statement or a more detailed parser. The <paramref name="expressionHandler"/> always gets the
		/// token after the open bracket so, for example, a switch statement could do (&quot;switch(expr)&quot;).
		/// </param>
		private void ParseExpressions( Action<SExprToken> expressionHandler )
		{
			while( true )
			{
				SExprToken expr = ExpectExpressionStart();

				if( expr == SExprToken.Close )
				{
					break;
				}

				expressionHandler( expr );
			}
		}

		/// <summary>
		/// Returns the keyword after an open bracket, or Close when the enclosing list ends. Any
		/// other token at this point is an error.
		/// </summary>
		private SExprToken ExpectExpressionStart()
		{
			switch( m_lexer.NextToken() )
			{
				case SExprToken.Open:
					m_depth++;
					return m_lexer.NextToken();

				case SExprToken.Close:
					// A close here ends the list the caller is parsing, so it balances the open
					// that began that list.
					m_depth--;
					return SExprToken.Close;

				case SExprToken.EOF:
					throw UnexpectedEofException();

				default:
					throw UnexpectedTokenException();
			}
		}

		private void SkipExpression()
		{
			// Called after the opening bracket and its keyword have been consumed, so we start one
			// level deep. Nested brackets raise the level and the matching close ends the skip,
			// e.g. "(a (b c) d)" returns at the final bracket.
			int level = 1;

			SExprToken expr;
			while( (expr = m_lexer.NextToken()) != SExprToken.EOF )
			{
				switch( expr )
				{
					case SExprToken.Open:
						level++;
						break;

					case SExprToken.Close:
						if( (--level) == 0 )
						{
							// The open bracket was counted by ExpectExpressionStart or ExpectOpen,
							// so only the closing bracket is balanced here; inner brackets never
							// touch m_depth.
							m_depth--;
							return;
						}

						break;
				}
			}

			throw UnexpectedEofException();
		}

		private void ExpectToken( SExprToken expected )
		{
			SExprToken expr = m_lexer.NextToken();

			if( expr != expected )
			{
				throw UnexpectedTokenException( "'" + expected.ToLiteral() + "'" );
			}
		}

		private void ExpectOpen()
		{
			ExpectToken( SExprToken.Open );
			m_depth++;
		}

		private void ExpectClose()
		{
			ExpectToken( SExprToken.Close );
			m_depth--;
		}

		private ParseException UnexpectedTokenException( string expected = null )
		{
			if( expected == null )
			{
				return new ParseException( "Unexpected '" + m_lexer.RawText + "'" );
			}

			return new ParseException( "Expecting " + expected + ", but found '" + m_lexer.RawText + "'" );
		}

		private static ParseException UnexpectedEofException()
		{
			return new ParseException( "Unexpected EOF" );
		}
	}
}
