namespace MELMELIA.NetList.KiCad
{
	/// <summary>
	/// Tokens of a KiCad netlist: brackets, the keywords the parser looks for, and any other atom
	/// (symbol, number or quoted string).
	/// </summary>
	internal enum SExprToken
	{
		EOF,
		Open,
		Close,
		Atom,
		Export,
		Version,
		Components,
		Comp,
		Ref,
		Value,
		Fields,
		Field,
		Property,
		LibSource,
		Lib,
		Part,
		Description,
		Name,
		LibParts,
		LibPart,
		Pins,
		Pin,
		Num,
		Nets,
		Net,
		Node,
	}

	internal static class SExprTokenExtensions
	{
		/// <summary>
		/// The text the token stands for in the file.
		/// </summary>
		public static string ToLiteral(this SExprToken token)
		{
			switch (token)
			{
				case SExprToken.Open: return "(";
				case SExprToken.Close: return ")";
				case SExprToken.EOF: return "end of file";
				case SExprToken.Atom: return "symbol";
				default: return token.ToString().ToLowerInvariant();
			}
		}
	}
}
