/*
 * Abstract base for a flex-style scanner. It holds the current token text, its length, the line
 * number and a debug flag, which derived scanners fill in and these accessors expose. Buffer
 * creation, switching and stream handling are left to the derived class. Disposal here only
 * suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

internal abstract class FlexLexer : IDisposable
{
	protected unsafe sbyte* yytext;

	protected int yyleng;

	protected int yylineno;

	protected int yy_flex_debug;

	public abstract unsafe void yy_switch_to_buffer(yy_buffer_state* new_buffer);

	public abstract unsafe yy_buffer_state* yy_create_buffer(std.af* s, int size);

	public abstract unsafe void yy_delete_buffer(yy_buffer_state* b);

	public abstract unsafe void yyrestart(std.af* s);

	public abstract int yylex();

	public abstract unsafe void switch_streams(std.af* new_in, std.ag* new_out);

	private void Cleanup()
	{
	}

	public unsafe sbyte* YYText()
	{
		return yytext;
	}

	public int YYLeng()
	{
		return yyleng;
	}

	/// <summary>
	/// Streams are switched first so the token that is returned comes from the new input.
	/// </summary>
	public unsafe int yylex(std.af* new_in, std.ag* new_out)
	{
		switch_streams(new_in, new_out);
		return yylex();
	}

	public virtual int lineno()
	{
		return yylineno;
	}

	public int debug()
	{
		return yy_flex_debug;
	}

	public void set_debug(int flag)
	{
		yy_flex_debug = flag;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
