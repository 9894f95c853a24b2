/*
 * Wraps the Tcl 8.6 C library, which is loaded from tcl86.dll. A single process-wide interpreter
 * handle, supplied once through setInterpreter, is shared by all callers. Each evaluation runs
 * under one lock and returns both the Tcl status code and the result text. TclParserHelper then
 * splits the text that the Tcl scripts send back. Those scripts use MelmeliaSplitter between a
 * label and its value and MelmeliaError as a failure marker, and they also use Tcl list syntax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MELMELIA.DesignerPlugins.OrcadCapture.Tcl
{
    public class TclInterface
    {
        [DllImport("tcl86.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Tcl_Eval(IntPtr interp, [MarshalAs(UnmanagedType.LPUTF8Str)] string command);

        [DllImport("tcl86.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe char* Tcl_GetStringResult(IntPtr interp);

        [DllImport("tcl86.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Tcl_ResetResult(IntPtr interp);
        
        [DllImport("tcl86.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Tcl_Finalize();
    }
    public class TclInterpreter
    {
        /// <summary>
        /// Static, so every TclInterpreter object shares the same handle. Nothing in this class
        /// resets it to zero.
        /// </summary>
        private static IntPtr mTclInterp = IntPtr.Zero;
        /// <summary>
        /// Guards both the lazy creation of the wrapper object and each evaluation, because the Tcl
        /// result buffer belongs to the interpreter and is shared.
        /// </summary>
        private static object mLockEval = new object();
        private static TclInterpreter mInterperter = null;

        public static TclInterpreter GetInterpreter()
        {
            lock (mLockEval)
            {
                if (mInterperter == null)
                    mInterperter = new TclInterpreter();
                return mInterperter;
            }
        }

        /// <summary>
        /// Only the first non-zero handle is kept; later calls are ignored once one is stored.
        /// </summary>
        public void setInterpreter(IntPtr pInterep)
        {
            if (mTclInterp == IntPtr.Zero)
                mTclInterp = pInterep;
        }

        /// <summary>
        /// Scans byte by byte for the terminating zero, then decodes the bytes as UTF-8, matching
        /// what Tcl stores in its result string.
        /// </summary>
        private static string PtrToStringUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return null;
            int len = 0;
            while (Marshal.ReadByte(ptr, len) != 0)
                len++;
            var bytes = new byte[len];
            Marshal.Copy(ptr, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes);
        }

        public unsafe int Tcl_Eval(string command, out String result)
        {
            // With no interpreter, this returns 1 with an error text instead of calling into the
            // library. The check is outside the lock because the handle is only ever set once.
            if (mTclInterp == IntPtr.Zero)
            {
                result = "Tcl Interpreter has not been properly initialized";
                return 1;
            }
            lock (mLockEval)
            {
                int rtn = TclInterface.Tcl_Eval(mTclInterp, command);
                // The result must be copied before Tcl_ResetResult, which clears the buffer the
                // pointer refers to.
                result = PtrToStringUtf8((IntPtr)TclInterface.Tcl_GetStringResult(mTclInterp));
                TclInterface.Tcl_ResetResult(mTclInterp);
                return rtn;
            }
        }

        /// <summary>
        /// Drops only the cached wrapper; the static handle is kept, so the next GetInterpreter
        /// builds a new wrapper on the same interpreter. TclInterface.Tcl_Finalize is not called
        /// here.
        /// </summary>
        public void Tcl_Finalize()
        {
            lock (mLockEval)
            {
                mInterperter = null;
            }
        }
    }
    public static class TclParserHelper
    {
        public const string MelmeliaSplitter = "--XJTAGSPLIT--";
        public const string MelmeliaError = "--XJTAGERROR--";

        /// <summary>
        /// Expects "MELMELIA Properties" + splitter + entries like "{Name : Value, }". A repeated
        /// name must repeat the same value, else it throws; a name without " : " is stored with an
        /// empty value.
        /// </summary>
        public static void GetUserProperties(string line, System.Collections.Generic.Dictionary<string, string> properties)
        {
            // Entries end with ", }". For example, the text after the splitter, "{Desc : Resistor,
            // }{Tol : 5%, }", splits into "{Desc : Resistor" and "{Tol : 5%".
            var propertySplitter = new string[] { ", }" };
            var lineSplitter = new string[] { " : " };
            var assignmentSplitter = new string[] { MelmeliaSplitter, };
            var keyValue = line.Split(assignmentSplitter, 2, StringSplitOptions.None);
            if (keyValue[0] != "MELMELIA Properties")
            {
                throw new MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses.ProjectExtractorException("Invalid user properties line", line);
            }

            // RemoveEmptyEntries drops the empty piece left after the final ", }".
            var properties_array = keyValue[1].Split(propertySplitter, StringSplitOptions.RemoveEmptyEntries);
            foreach (var property in properties_array)
            {
                var parameter = property.TrimStart();
                if (!parameter.StartsWith("{"))
                {
                    throw new MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses.ProjectExtractorException("User property didn't start with curly bracket", line);
                }
                parameter = parameter.Remove(0, 1);

                // Splitting at most twice keeps any later " : " inside the value.
                var namevalue = parameter.Split(lineSplitter, 2, StringSplitOptions.None);
                if (properties.ContainsKey(namevalue[0]))
                {
                    // A repeated name without a value conflicts only with a non-empty stored
                    // value.
                    if (namevalue.Count() == 1 && properties[namevalue[0]] != "")
                    {
                        throw new MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses.ProjectExtractorException("User property defined more than once with different values", line);
                    }
                    if (namevalue.Count() == 2 && properties[namevalue[0]] != namevalue[1])
                    {
                        throw new MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses.ProjectExtractorException("User property defined more than once with different values", line);
                    }
                    // A repeat that agrees with the stored value is skipped, so duplicates never
                    // reach Add.
                    continue;
                }
                properties.Add(namevalue[0], namevalue.Count() == 2 ? namevalue[1] : "");
            }
        }

        public static string SplitDetailLine(string line, string lhs, bool allowEmpty, string error)
        {
            var separator = new string[] { MelmeliaSplitter, };
            // Splits at the first splitter only, so the value may itself contain the splitter. For
            // example, "MELMELIA Part Value" + splitter + " 10k " yields "10k".
            var details = line.Split(separator, 2, StringSplitOptions.None);
            // Throws when the splitter is missing or the label does not match exactly, and also
            // throws on a blank value unless allowEmpty is true.
            if (details.Count() != 2 || details[0] != lhs || (allowEmpty == false && 
                string.IsNullOrEmpty(details[1].Trim())))
            {
                throw new MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses.ProjectExtractorException(error, line);
            }

            return details[1].Trim();
        }

        /// <summary>
        /// Splits on spaces, treats brace groups as single items and keeps inner braces. For
        /// example, "a {b {c}} d\ e" gives "a", "b {c}" and "d e". Empty items, such as "{}" or
        /// repeated spaces, are dropped.
        /// </summary>
        public static List<string> SplitTclList(string tclList)
        {
            int brace = 0;
            var values = new List<string>();
            var value = new StringBuilder();

            for (int i = 0; i < tclList.Length; i++)
            {
                var c = tclList[i];
                if (c == '{')
                {
                    // Only the outermost braces are stripped; nested ones are kept as part of the
                    // text.
                    if (brace > 0)
                    {
                        value.Append(c);
                    }
                    brace++;
                    continue;
                }

                if (brace > 0)
                {
                    if (c == '}')
                    {
                        if (brace > 1)
                        {
                            value.Append(c);
                        }
                        brace--;
                        if (brace == 0)
                        {
                            // Closing the outer brace ends the item at once, even if no space
                            // follows.
                            if (!string.IsNullOrEmpty(value.ToString()))
                            {
                                values.Add(value.ToString());
                            }
                            value.Clear();
                        }
                        continue;
                    }
                    
                    value.Append(c);
                    continue;
                }//brace > 0
                else if (c == '\\')
                {
                    // A backslash before a space keeps the space inside the item. Because i++ also
                    // skips the next character, a backslash before any other character drops both
                    // characters.
                    if (tclList.Length > i + 1 && tclList[i + 1] == ' ')
                    {
                        value.Append(' ');
                    }
                    i++;
                    continue;
                }
                else if (c == ' ')
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        values.Add(value.ToString());
                    }
                    value.Clear();
                    continue;
                }
                value.Append(c);
            }
            // The last item has no trailing space, so it is added here.
            if (value.Length > 0)
            {
                values.Add(value.ToString());
            }
            return values;
        }
    }
}
