/*
 * Walks the current thread's stack through the CorDebug API and turns frames into display strings.
 * CorFrames runs an extended stack walk and skips null frames. Unless showAll was passed, it keeps
 * only IL frames whose function has just-my-code status set. Enumerating the object formats those
 * frames as declaring type and method name. SequenceStep pulls the string passed as the
 * "description" argument when an IL frame is a call to the method named by the
 * InvokeXJEaseMethodString resource.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.SymbolStore;
using System.Linq;
using System.Reflection;
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using Microsoft.Samples.Debugging.CorMetadata;
using MELMELIA.XJEase.Properties;

namespace MELMELIA.XJEase.Debugger
{
    internal class StackTrace : IEnumerable<string>
    {
        private readonly DebuggerState m_state;
        private readonly bool m_showAll;

        public StackTrace(DebuggerState state, bool showAll = false)
        {
            m_state = state;
            m_showAll = showAll;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return CorFrames.Select(FormatStackFrame).GetEnumerator();
        }

        public IEnumerable<CorFrame> CorFrames
        {
            get
            {
                // Nothing is walked until the result is enumerated. Because EnumerateStackFrames
                // is an iterator, each enumeration starts a new stack walk of whatever thread is
                // current at that moment.
                IEnumerable<CorFrame> frames = EnumerateStackFrames();

                // A frame whose Function is null fails the comparison with true and is dropped,
                // along with native and internal frames.
                if (!m_showAll)
                {
                    // Filter the raw set of frames to show just those we expect
                    frames = frames.Where(f => f.FrameType == CorFrameType.ILFrame && f.Function?.JMCStatus == true);
                }

                return frames;
            }
        }

        public string SequenceStep(CorFrame frame)
        {
            if (frame.FrameType == CorFrameType.ILFrame)
            {
                return CheckSequenceStep(frame);
            }
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the description argument's text only when all of these hold. The method has
        /// symbols in the generated module. Its name equals InvokeXJEaseMethodString. It declares a
        /// parameter named "description". That parameter's position is below the frame's argument
        /// count. Any other case gives null.
        /// </summary>
        private string CheckSequenceStep(CorFrame frame)
        {
            CorFunction function = frame.Function;

            // Symbols are always looked up in the generated module, whichever module the frame's
            // function belongs to.
            ISymbolReader reader = m_state.GetSymbolReader(m_state.GeneratedModule);
            var symMethod = reader.GetMethod(new SymbolToken(function.Token), function.Version);
            if (symMethod == null) //eg [XJEaseTaskAttribute] OnDone() doesn't exist in the symbol store 
            {
                return null;
            }

            uint ip;
            CorDebugMappingResult mappingResult;
            frame.GetIP(out ip, out mappingResult);

            CorMetadataImport importer = m_state.GetMetadataImporter(frame.Function.Module);
            var method = importer.GetMethodInfo(frame.Function.Token);
            if (method.Name == Resources.InvokeXJEaseMethodString)
            {
                var paramInfo = method.GetParameters().FirstOrDefault(p => p.Name == "description");
                if (paramInfo != null)
                {
                    // Comparing the parameter's position with GetArgumentCount keeps the
                    // GetArgument call within the frame's argument range.
                    int index = paramInfo.Position;
                    int argCount = frame.GetArgumentCount();
                    if (index < argCount)
                    {
                        // If dereferencing yields null, the method falls through to return null
                        // instead of casting.
                        CorValue arg = frame.GetArgument(index).Dereference();
                        if (arg != null)
                        {
                            return arg.CastToStringValue().String;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Only IL frames get a resolved name. Other frame types get fixed bracketed labels, and
        /// internal frames include their kind.
        /// </summary>
        private string FormatStackFrame(CorFrame frame)
        {
            switch (frame.FrameType)
            {
                case CorFrameType.ILFrame:
                    return FormatILFrame(frame);
                case CorFrameType.NativeFrame:
                    return "[IL Method without metadata]";
                case CorFrameType.InternalFrame:
                    return $"[Internal: {frame.InternalFrameType}]";
                default:
                    return $"[Unknown]";
            }
        }

        private string FormatILFrame(CorFrame frame)
        {
            uint ip;
            CorDebugMappingResult mappingResult;
            frame.GetIP(out ip, out mappingResult);
            // Only these two mapping results stop name resolution. Other results, such as
            // approximate mappings, still go on to be named.
            if (mappingResult == CorDebugMappingResult.MAPPING_NO_INFO || mappingResult == CorDebugMappingResult.MAPPING_UNMAPPED_ADDRESS)
            {
                return $"<Unknown>";
            }

            var clazz = frame.Function.Class;
            CorMetadataImport importer = m_state.GetMetadataImporter(frame.Function.Module);
            // Get declaring type
            string parentName;
            // Row ids 0 and 1 of the class token are shown as having no declaring type. In
            // metadata, TypeDef row 1 is the module's <Module> pseudo-type.
            if (TokenUtils.RidFromToken(clazz.Token) == 1 || TokenUtils.RidFromToken(clazz.Token) == 0)
            {
                parentName = "<none>";
            }
            else
            {
                // Use explicitly-represented generic parameters
                var typeParameters = frame.TypeParameters;
                // The frame can report more type arguments than the class declares, for example
                // method type arguments after the class's own. So only the first
                // CountGenericParams are copied. If fewer are reported, the remaining slots stay
                // null.
                int expectedTypeParameterCount = importer.CountGenericParams(clazz.Token);
                CorType[] typeParameterArray = new CorType[expectedTypeParameterCount];
                int parameterIndex = 0;
                foreach (CorType parameter in typeParameters)
                {
                    if (parameterIndex == expectedTypeParameterCount)
                    {
                        break;
                    }
                    typeParameterArray[parameterIndex] = parameter;
                    parameterIndex++;
                }
                // For a class with one generic parameter and frame arguments {int, string}, the
                // closed type is built with int alone before PrintCorType renders it.
                CorType ct = clazz.GetParameterizedType(CorElementType.ELEMENT_TYPE_CLASS, typeParameterArray);
                parentName = importer.PrintCorType(ct);
            }

            // The method name comes from the frame's function token. The result reads like
            // Type.Method, without parameters.
            var method = importer.GetMethodInfo(frame.FunctionToken);
            return $"{parentName}.{method.Name}";
        }

        private IEnumerable<CorFrame> EnumerateStackFrames()
        {
            // The extended walk can also yield internal frames. These stay unless filtered out by
            // CorFrames, and null entries are dropped here.
            CorStackWalk stackWalk = m_state.CurrentThread.CreateStackWalk(CorStackWalkType.ExtendedV3StackWalk);
            while (stackWalk.MoveNext())
            {
                CorFrame frame = stackWalk.Current;
                if (frame != null)
                {
                    yield return frame;
                }
            }
        }


    }
}
