/*
 * Wraps an ITargetSys object whose operations hand back results through ref IntValue or ref
 * StringValue parameters. Callers can take each result as a return value or have it stored in an
 * IntValueBuilder or StringValueBuilder. Every method follows the same path: it declares a
 * default-initialised local of the value type, passes that local by ref to the ITargetSys member
 * of the same name, then returns the local or assigns it to the caller's builder. The three
 * two-output operations (InputBox, ShowOpenFileDialog and ShowSaveFileDialog) also have variants
 * that route one output, or both, through a temporary. No state is kept between calls.
 */
using MELMELIA.Common.XJInteger;
namespace MELMELIA.XJEase.Target
{
	/// <summary>
	/// The class is static and holds no fields, so the wrappers need no setup. Instance members of
	/// ITargetSys win over these extensions whenever their ref parameter types match. A call that
	/// supplies a ref builder can therefore only bind here.
	/// </summary>
	public static class ITargetSysExtensions
	{
		/// <summary>
		/// The local starts as default. If the ITargetSys implementation returns without writing
		/// its ref parameter, the caller gets default(IntValue) rather than an error.
		/// </summary>
		public static IntValue Asc(this ITargetSys @this, StringValue @char)
		{
			IntValue _result = default;
			@this.Asc(@char, ref _result);
			return _result;
		}
		/// <summary>
		/// A ref argument must match its parameter type exactly, so an IntValueBuilder cannot be
		/// passed straight to ITargetSys.Asc. The IntValue temporary bridges the two types.
		/// </summary>
		public static void Asc(this ITargetSys @this, StringValue @char, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.Asc(@char, ref _result);
			// The builder is written only after Asc returns normally; if Asc throws, the caller's
			// builder keeps its old contents. This assignment relies on IntValue being assignable
			// to IntValueBuilder.
			result = _result;
		}
		/// <summary>
		/// The input here is an IntValue and the output a StringValue. The wrapper does no
		/// conversion of its own, so the text comes entirely from the implementation.
		/// </summary>
		public static StringValue Bin(this ITargetSys @this, IntValue value)
		{
			StringValue _result = default;
			@this.Bin(value, ref _result);
			return _result;
		}
		public static void Bin(this ITargetSys @this, IntValue value, ref StringValueBuilder result)
		{
			StringValue _result = default;
			@this.Bin(value, ref _result);
			result = _result;
		}
		/// <summary>
		/// The ascii value is forwarded unchanged. An out-of-range code is left to ITargetSys.Char,
		/// and if it writes nothing the caller gets default(StringValue).
		/// </summary>
		public static StringValue Char(this ITargetSys @this, IntValue ascii)
		{
			StringValue _result = default;
			@this.Char(ascii, ref _result);
			return _result;
		}
		public static void Char(this ITargetSys @this, IntValue ascii, ref StringValueBuilder result)
		{
			StringValue _result = default;
			@this.Char(ascii, ref _result);
			result = _result;
		}
		/// <summary>
		/// Dec, Bin and Hex share one shape: one IntValue in, one StringValue out, with no changes
		/// made to either by this class.
		/// </summary>
		public static StringValue Dec(this ITargetSys @this, IntValue value)
		{
			StringValue _result = default;
			@this.Dec(value, ref _result);
			return _result;
		}
		public static void Dec(this ITargetSys @this, IntValue value, ref StringValueBuilder result)
		{
			StringValue _result = default;
			@this.Dec(value, ref _result);
			result = _result;
		}
		/// <summary>
		/// Both value and format are forwarded as given. How a bad format is treated is decided by
		/// the implementation, not here.
		/// </summary>
		public static StringValue Format(this ITargetSys @this, IntValue value, StringValue format)
		{
			StringValue _result = default;
			@this.Format(value, format, ref _result);
			return _result;
		}
		public static void Format(this ITargetSys @this, IntValue value, StringValue format, ref StringValueBuilder result)
		{
			StringValue _result = default;
			@this.Format(value, format, ref _result);
			result = _result;
		}
		/// <summary>
		/// The only input is the target itself. Each call makes one fresh call to
		/// ITargetSys.GetKey, so nothing is cached between calls.
		/// </summary>
		public static IntValue GetKey(this ITargetSys @this)
		{
			IntValue _result = default;
			@this.GetKey(ref _result);
			return _result;
		}
		public static void GetKey(this ITargetSys @this, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.GetKey(ref _result);
			result = _result;
		}
		public static IntValue GetOscOutputFrequency(this ITargetSys @this)
		{
			IntValue _result = default;
			@this.GetOscOutputFrequency(ref _result);
			return _result;
		}
		/// <summary>
		/// The output parameter is named frequency instead of result, but it is filled the same
		/// way, after the underlying call completes.
		/// </summary>
		public static void GetOscOutputFrequency(this ITargetSys @this, ref IntValueBuilder frequency)
		{
			IntValue _result = default;
			@this.GetOscOutputFrequency(ref _result);
			frequency = _result;
		}
		/// <summary>
		/// The function name is passed through as-is. This wrapper reports whatever integer the
		/// implementation writes, including for a name it does not recognise.
		/// </summary>
		public static IntValue HasPassed(this ITargetSys @this, StringValue function)
		{
			IntValue _result = default;
			@this.HasPassed(function, ref _result);
			return _result;
		}
		public static void HasPassed(this ITargetSys @this, StringValue function, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.HasPassed(function, ref _result);
			result = _result;
		}
		public static IntValue HasRun(this ITargetSys @this, StringValue function)
		{
			IntValue _result = default;
			@this.HasRun(function, ref _result);
			return _result;
		}
		public static void HasRun(this ITargetSys @this, StringValue function, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.HasRun(function, ref _result);
			result = _result;
		}
		/// <summary>
		/// Same staging as Bin. Two calls with the same value each reach the implementation
		/// separately.
		/// </summary>
		public static StringValue Hex(this ITargetSys @this, IntValue value)
		{
			StringValue _result = default;
			@this.Hex(value, ref _result);
			return _result;
		}
		public static void Hex(this ITargetSys @this, IntValue value, ref StringValueBuilder result)
		{
			StringValue _result = default;
			@this.Hex(value, ref _result);
			result = _result;
		}
		/// <summary>
		/// InputBox is overloaded on argument count and on output shape. The first two forms yield
		/// only the entered text; the later ones also report the cancelled flag.
		/// </summary>
		public static StringValue InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput)
		{
			StringValue _result = default;
			@this.InputBox(prompt, title, defaultInput, ref _result);
			return _result;
		}
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, ref StringValueBuilder input)
		{
			StringValue _result = default;
			@this.InputBox(prompt, title, defaultInput, ref _result);
			input = _result;
		}
		/// <summary>
		/// In this mixed form the text goes straight into the caller's StringValue by ref, so the
		/// implementation writes it in place. Only the cancelled flag needs an IntValue temporary
		/// to reach the builder.
		/// </summary>
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, ref StringValue input, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.InputBox(prompt, title, defaultInput, ref input, ref _cancelled);
			cancelled = _cancelled;
		}
		/// <summary>
		/// This mirrors the previous overload: cancelled is an IntValue passed through by ref, and
		/// the text travels through a temporary.
		/// </summary>
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, ref StringValueBuilder input, ref IntValue cancelled)
		{
			StringValue _input = default;
			@this.InputBox(prompt, title, defaultInput, ref _input, ref cancelled);
			input = _input;
		}
		/// <summary>
		/// Both outputs go through temporaries. Neither builder is touched until the underlying
		/// call has returned.
		/// </summary>
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, ref StringValueBuilder input, ref IntValueBuilder cancelled)
		{
			StringValue _input = default;
			IntValue _cancelled = default;
			@this.InputBox(prompt, title, defaultInput, ref _input, ref _cancelled);
			// Input is assigned before cancelled. If the first assignment's conversion throws,
			// cancelled is left unchanged.
			input = _input;
			cancelled = _cancelled;
		}
		/// <summary>
		/// These overloads insert imageFilename before the outputs and otherwise match the six
		/// InputBox overloads above one for one, each calling the ITargetSys overload that takes
		/// the extra argument.
		/// </summary>
		public static StringValue InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename)
		{
			StringValue _result = default;
			@this.InputBox(prompt, title, defaultInput, imageFilename, ref _result);
			return _result;
		}
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValueBuilder input)
		{
			StringValue _result = default;
			@this.InputBox(prompt, title, defaultInput, imageFilename, ref _result);
			input = _result;
		}
		/// <summary>
		/// Only cancelled is staged here; the caller's StringValue receives the text directly from
		/// the implementation.
		/// </summary>
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValue input, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.InputBox(prompt, title, defaultInput, imageFilename, ref input, ref _cancelled);
			cancelled = _cancelled;
		}
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValueBuilder input, ref IntValue cancelled)
		{
			StringValue _input = default;
			@this.InputBox(prompt, title, defaultInput, imageFilename, ref _input, ref cancelled);
			input = _input;
		}
		public static void InputBox(this ITargetSys @this, StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValueBuilder input, ref IntValueBuilder cancelled)
		{
			StringValue _input = default;
			IntValue _cancelled = default;
			@this.InputBox(prompt, title, defaultInput, imageFilename, ref _input, ref _cancelled);
			input = _input;
			cancelled = _cancelled;
		}
		/// <summary>
		/// The value is forwarded unchanged. The integer the implementation writes is returned
		/// exactly, with no rounding or checks added here.
		/// </summary>
		public static IntValue Log(this ITargetSys @this, IntValue value)
		{
			IntValue _result = default;
			@this.Log(value, ref _result);
			return _result;
		}
		public static void Log(this ITargetSys @this, IntValue value, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.Log(value, ref _result);
			result = _result;
		}
		/// <summary>
		/// The message, title, icon and buttons are forwarded without validation. The integer
		/// written by the implementation is returned unchanged.
		/// </summary>
		public static IntValue MessageBox(this ITargetSys @this, StringValue message, StringValue title, IntValue icon, IntValue buttons)
		{
			IntValue _result = default;
			@this.MessageBox(message, title, icon, buttons, ref _result);
			return _result;
		}
		public static void MessageBox(this ITargetSys @this, StringValue message, StringValue title, IntValue icon, IntValue buttons, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.MessageBox(message, title, icon, buttons, ref _result);
			result = _result;
		}
		/// <summary>
		/// This overload inserts imageFilename before the output and so selects the
		/// ITargetSys.MessageBox that takes five inputs.
		/// </summary>
		public static IntValue MessageBox(this ITargetSys @this, StringValue message, StringValue title, IntValue icon, IntValue buttons, StringValue imageFilename)
		{
			IntValue _result = default;
			@this.MessageBox(message, title, icon, buttons, imageFilename, ref _result);
			return _result;
		}
		public static void MessageBox(this ITargetSys @this, StringValue message, StringValue title, IntValue icon, IntValue buttons, StringValue imageFilename, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.MessageBox(message, title, icon, buttons, imageFilename, ref _result);
			result = _result;
		}
		/// <summary>
		/// Each call queries the implementation again; two calls in a row may return different
		/// values.
		/// </summary>
		public static IntValue Now(this ITargetSys @this)
		{
			IntValue _result = default;
			@this.Now(ref _result);
			return _result;
		}
		public static void Now(this ITargetSys @this, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.Now(ref _result);
			result = _result;
		}
		/// <summary>
		/// ResultOf, HasRun and HasPassed all take one function name and return one IntValue. They
		/// differ only in which ITargetSys member they reach.
		/// </summary>
		public static IntValue ResultOf(this ITargetSys @this, StringValue function)
		{
			IntValue _result = default;
			@this.ResultOf(function, ref _result);
			return _result;
		}
		public static void ResultOf(this ITargetSys @this, StringValue function, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.ResultOf(function, ref _result);
			result = _result;
		}
		/// <summary>
		/// The filename, action and devices go to the implementation unchanged. The integer it
		/// writes is the only outcome reported to the caller.
		/// </summary>
		public static IntValue RunStapl(this ITargetSys @this, StringValue filename, StringValue action, StringValue devices)
		{
			IntValue _result = default;
			@this.RunStapl(filename, action, devices, ref _result);
			return _result;
		}
		public static void RunStapl(this ITargetSys @this, StringValue filename, StringValue action, StringValue devices, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.RunStapl(filename, action, devices, ref _result);
			result = _result;
		}
		/// <summary>
		/// The options overload forwards to a separate four-input ITargetSys.RunStapl. The shorter
		/// form does not fill in a default options value itself.
		/// </summary>
		public static IntValue RunStapl(this ITargetSys @this, StringValue filename, StringValue action, StringValue devices, IntValue options)
		{
			IntValue _result = default;
			@this.RunStapl(filename, action, devices, options, ref _result);
			return _result;
		}
		public static void RunStapl(this ITargetSys @this, StringValue filename, StringValue action, StringValue devices, IntValue options, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.RunStapl(filename, action, devices, options, ref _result);
			result = _result;
		}
		/// <summary>
		/// This takes no action argument. The forms with and without options each call their own
		/// ITargetSys.RunSvf overload.
		/// </summary>
		public static IntValue RunSvf(this ITargetSys @this, StringValue filename, StringValue devices)
		{
			IntValue _result = default;
			@this.RunSvf(filename, devices, ref _result);
			return _result;
		}
		public static void RunSvf(this ITargetSys @this, StringValue filename, StringValue devices, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.RunSvf(filename, devices, ref _result);
			result = _result;
		}
		public static IntValue RunSvf(this ITargetSys @this, StringValue filename, StringValue devices, IntValue options)
		{
			IntValue _result = default;
			@this.RunSvf(filename, devices, options, ref _result);
			return _result;
		}
		public static void RunSvf(this ITargetSys @this, StringValue filename, StringValue devices, IntValue options, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.RunSvf(filename, devices, options, ref _result);
			result = _result;
		}
		/// <summary>
		/// The filters array is only passed on; the wrapper neither reads nor changes it.
		/// </summary>
		public static StringValue ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters)
		{
			StringValue _result = default;
			@this.ShowOpenFileDialog(title, filters, ref _result);
			return _result;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename)
		{
			StringValue _filename = default;
			@this.ShowOpenFileDialog(title, filters, ref _filename);
			filename = _filename;
		}
		/// <summary>
		/// As with InputBox, the filename StringValue is written in place through ref, and only
		/// cancelled is staged in a temporary.
		/// </summary>
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.ShowOpenFileDialog(title, filters, ref filename, ref _cancelled);
			cancelled = _cancelled;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename, ref IntValue cancelled)
		{
			StringValue _filename = default;
			@this.ShowOpenFileDialog(title, filters, ref _filename, ref cancelled);
			filename = _filename;
		}
		/// <summary>
		/// Both outputs are staged. Filename is assigned first, then cancelled, and neither is
		/// assigned if the dialog call throws.
		/// </summary>
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename, ref IntValueBuilder cancelled)
		{
			StringValue _filename = default;
			IntValue _cancelled = default;
			@this.ShowOpenFileDialog(title, filters, ref _filename, ref _cancelled);
			filename = _filename;
			cancelled = _cancelled;
		}
		/// <summary>
		/// The initialPath overloads repeat the five ShowOpenFileDialog shapes above, each reaching
		/// the ITargetSys overload that takes initialPath.
		/// </summary>
		public static StringValue ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath)
		{
			StringValue _result = default;
			@this.ShowOpenFileDialog(title, filters, initialPath, ref _result);
			return _result;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename)
		{
			StringValue _filename = default;
			@this.ShowOpenFileDialog(title, filters, initialPath, ref _filename);
			filename = _filename;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.ShowOpenFileDialog(title, filters, initialPath, ref filename, ref _cancelled);
			cancelled = _cancelled;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename, ref IntValue cancelled)
		{
			StringValue _filename = default;
			@this.ShowOpenFileDialog(title, filters, initialPath, ref _filename, ref cancelled);
			filename = _filename;
		}
		public static void ShowOpenFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename, ref IntValueBuilder cancelled)
		{
			StringValue _filename = default;
			IntValue _cancelled = default;
			@this.ShowOpenFileDialog(title, filters, initialPath, ref _filename, ref _cancelled);
			filename = _filename;
			cancelled = _cancelled;
		}
		/// <summary>
		/// ShowSaveFileDialog mirrors ShowOpenFileDialog overload for overload; only the ITargetSys
		/// member called differs.
		/// </summary>
		public static StringValue ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters)
		{
			StringValue _result = default;
			@this.ShowSaveFileDialog(title, filters, ref _result);
			return _result;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename)
		{
			StringValue _filename = default;
			@this.ShowSaveFileDialog(title, filters, ref _filename);
			filename = _filename;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.ShowSaveFileDialog(title, filters, ref filename, ref _cancelled);
			cancelled = _cancelled;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename, ref IntValue cancelled)
		{
			StringValue _filename = default;
			@this.ShowSaveFileDialog(title, filters, ref _filename, ref cancelled);
			filename = _filename;
		}
		/// <summary>
		/// The same two-temporary staging and assignment order are used as in the matching
		/// open-dialog overload.
		/// </summary>
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, ref StringValueBuilder filename, ref IntValueBuilder cancelled)
		{
			StringValue _filename = default;
			IntValue _cancelled = default;
			@this.ShowSaveFileDialog(title, filters, ref _filename, ref _cancelled);
			filename = _filename;
			cancelled = _cancelled;
		}
		/// <summary>
		/// The initialPath is passed through untouched. If the implementation writes no filename,
		/// the caller gets default(StringValue).
		/// </summary>
		public static StringValue ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath)
		{
			StringValue _result = default;
			@this.ShowSaveFileDialog(title, filters, initialPath, ref _result);
			return _result;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename)
		{
			StringValue _filename = default;
			@this.ShowSaveFileDialog(title, filters, initialPath, ref _filename);
			filename = _filename;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValueBuilder cancelled)
		{
			IntValue _cancelled = default;
			@this.ShowSaveFileDialog(title, filters, initialPath, ref filename, ref _cancelled);
			cancelled = _cancelled;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename, ref IntValue cancelled)
		{
			StringValue _filename = default;
			@this.ShowSaveFileDialog(title, filters, initialPath, ref _filename, ref cancelled);
			filename = _filename;
		}
		public static void ShowSaveFileDialog(this ITargetSys @this, StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValueBuilder filename, ref IntValueBuilder cancelled)
		{
			StringValue _filename = default;
			IntValue _cancelled = default;
			@this.ShowSaveFileDialog(title, filters, initialPath, ref _filename, ref _cancelled);
			filename = _filename;
			cancelled = _cancelled;
		}
		/// <summary>
		/// The string is forwarded unchanged. What an unparsable string yields is decided by the
		/// implementation, and if it writes nothing the result is default(IntValue).
		/// </summary>
		public static IntValue Strtoint(this ITargetSys @this, StringValue @string)
		{
			IntValue _result = default;
			@this.Strtoint(@string, ref _result);
			return _result;
		}
		public static void Strtoint(this ITargetSys @this, StringValue @string, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.Strtoint(@string, ref _result);
			result = _result;
		}
		/// <summary>
		/// The command line is passed on as a single StringValue; the wrapper does no splitting or
		/// quoting.
		/// </summary>
		public static IntValue System(this ITargetSys @this, StringValue commandline)
		{
			IntValue _result = default;
			@this.System(commandline, ref _result);
			return _result;
		}
		public static void System(this ITargetSys @this, StringValue commandline, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.System(commandline, ref _result);
			result = _result;
		}
		/// <summary>
		/// This forwards to ITargetSys.WaitKey rather than GetKey. Whether either call waits is up
		/// to the implementation.
		/// </summary>
		public static IntValue WaitKey(this ITargetSys @this)
		{
			IntValue _result = default;
			@this.WaitKey(ref _result);
			return _result;
		}
		/// <summary>
		/// As with every builder form here, result is left unchanged if the underlying WaitKey call
		/// throws.
		/// </summary>
		public static void WaitKey(this ITargetSys @this, ref IntValueBuilder result)
		{
			IntValue _result = default;
			@this.WaitKey(ref _result);
			result = _result;
		}
	}
}
