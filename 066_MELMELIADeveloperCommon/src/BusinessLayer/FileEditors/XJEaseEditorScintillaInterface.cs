/*
 * Manages debugger markers in a Scintilla editor: breakpoints, the current execution line (yellow
 * background plus arrow) and the selected call-stack frame line (gray background plus subframe
 * arrow). State is kept in the two current line numbers and a dictionary of breakpoint markers
 * keyed by line. Any change to the execution or frame line goes through UpdateLineMarkers, which
 * deletes and redraws those markers and then has each breakpoint pick the image variant that fits
 * its line. Boolean results report whether a visible marker changed. While a runtime function
 * runs, the editor is read-only and Escape raises StopDebugging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScintillaNet;
using MELMELIA.DeveloperCommon.Properties;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    public class XJEaseEditorScintillaInterface : IXJEaseEditorScintillaInterface
    {
        public XJEaseEditorScintillaInterface(Scintilla editor)
        {
            m_editor = editor;
            // The handler stays attached for the editor's lifetime, but Escape only has an effect
            // while SetRuntimeRunningFunction(true) is in force.
            m_editor.KeyDown += EditorKeyDown;
        }

        public int LineCount => m_editor.Lines.Count;
        public ScintillaLineNumber CurrentLineNumber => new ScintillaLineNumber(m_editor.Lines.Current.Number);
        public int GetLineStartPosition(ScintillaLineNumber lineNum) => m_editor.Lines[lineNum.Value].StartPosition;
        public int GetLineEndPosition(ScintillaLineNumber lineNum) => m_editor.Lines[lineNum.Value].EndPosition;
        public IWin32Window DialogParent => m_editor;

        public void AddExecutionMarker(ScintillaLineNumber lineNum)
        {
            // The line is stored first because UpdateLineMarkers redraws from the stored state.
            m_currentExecutionLine = lineNum;
            UpdateLineMarkers();
        }

        public bool ClearDebuggingMarkers()
        {
            // Every step runs and |= combines their change flags. UpdateBreakpoints runs last,
            // after both lines are Invalid, so any breakpoint that showed an arrow variant reverts
            // to the plain breakpoint image.
            var changed = RemoveExecutionMarker();
            changed |= RemoveFrameLine();
            changed |= UpdateBreakpoints();

            return changed;
        }

        public bool AddBreakpoint(ScintillaLineNumber lineNum)
        {
            // SetBreakpoint chooses the image from the current execution and frame lines, and
            // returns false if a marker of that kind is already there.
            var changed = SetBreakpoint(lineNum);

            // If this the line where we're stopped, we need to change the marker
            if (m_currentExecutionLine == lineNum || m_currentCallStackFrameLine == lineNum)
            {
                UpdateLineMarkers();
                changed = true;
            }

            return changed;
        }

        public bool RemoveBreakpoint(ScintillaLineNumber lineNum)
        {
            if (!m_breakpoints.ContainsKey(lineNum))
            {
                return false;
            }

            // Once the breakpoint is gone from an execution or frame line, the redraw below puts
            // the standalone arrow back.
            m_breakpoints[lineNum].Delete();
            m_breakpoints.Remove(lineNum);

            // If this the line where we're stopped, we need to change the marker
            if (m_currentExecutionLine == lineNum || m_currentCallStackFrameLine == lineNum)
            {
                UpdateLineMarkers();
            }

            return true;
        }

        public IEnumerable<ScintillaLineNumber> BreakpointLineNumbers => m_breakpoints.Keys;

        public ScintillaLineNumber? GetCurrentBreakpointMarkerLineNumber(ScintillaLineNumber lineSet)
        {
            // current stays null for an unknown line. The result is the line the marker is on now,
            // which can differ from the key after edits, or null when no breakpoint is keyed by
            // lineSet or its marker has no line.
            m_breakpoints.TryGetValue(lineSet, out var current);
            return current?.Line == null
                ? null
                : (ScintillaLineNumber?)new ScintillaLineNumber(current.Line.Number);
        }

        public void AddFrameLine(ScintillaLineNumber lineNum)
        {
            m_currentCallStackFrameLine = lineNum;
            UpdateLineMarkers();
        }

        public bool RemoveFrameLine()
        {
            // The stored line and the arrow image are cleared in every case; only whether a
            // background marker object is held decides the result.
            m_currentCallStackFrameLine = ScintillaLineNumber.Invalid;

            m_currentCallStackFrameImage?.Delete();

            if (m_currentCallStackFrame == null)
            {
                return false;
            }

            m_currentCallStackFrame.Delete();
            return true;
        }

        public void SetRuntimeRunningFunction(bool runningFunction)
        {
            m_runningFunction = runningFunction;
            // Read-only blocks text edits while the function runs.
            m_editor.IsReadOnly = m_runningFunction;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (m_runningFunction && e.KeyCode == Keys.Escape)
            {
                StopDebugging?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateLineMarkers()
        {
            // All four markers are deleted before redrawing, so each call rebuilds them from the
            // stored line numbers.
            m_currentExecution?.Delete();
            m_currentExecutionImage?.Delete();
            m_currentCallStackFrame?.Delete();
            m_currentCallStackFrameImage?.Delete();

            if (m_currentExecutionLine != ScintillaLineNumber.Invalid)
            {
                // A breakpoint on this line gets a combined breakpoint-and-arrow image from
                // SetBreakpoint instead of a separate arrow.
                if (!m_breakpoints.ContainsKey(m_currentExecutionLine))
                {
                    m_currentExecutionImage = m_editor.Lines[m_currentExecutionLine.Value].AddMarker(ExecutionArrow_MarkerId);
                    m_currentExecutionImage.Marker.SetImage(Resources.CodeEditorArrow, Color.White);
                }

                m_currentExecution = m_editor.Lines[m_currentExecutionLine.Value].AddMarker(ExecutionLine_MarkerId);
                m_currentExecution.Marker.BackColor = Color.Yellow;
                m_currentExecution.Marker.Symbol = MarkerSymbol.Background;
            }

            // The frame markers are skipped when the frame line equals the execution line, so that
            // line keeps only the yellow execution highlight.
            if (m_currentCallStackFrameLine != ScintillaLineNumber.Invalid && m_currentCallStackFrameLine != m_currentExecutionLine)
            {
                if (!m_breakpoints.ContainsKey(m_currentCallStackFrameLine))
                {
                    m_currentCallStackFrameImage = m_editor.Lines[m_currentCallStackFrameLine.Value].AddMarker(SubframeArrow_MarkerId);
                    m_currentCallStackFrameImage.Marker.SetImage(Resources.CodeEditorSubframeArrow, Color.White);
                }

                m_currentCallStackFrame = m_editor.Lines[m_currentCallStackFrameLine.Value].AddMarker(SubframeLine_MarkerId);
                m_currentCallStackFrame.Marker.BackColor = Color.Gray;
                m_currentCallStackFrame.Marker.Symbol = MarkerSymbol.Background;
            }

            // Breakpoints are refreshed last so their images match the newly stored execution and
            // frame lines.
            UpdateBreakpoints();
        }

        private bool RemoveExecutionMarker()
        {
            m_currentExecutionLine = ScintillaLineNumber.Invalid;

            m_currentExecutionImage?.Delete();

            if (m_currentExecution == null)
            {
                return false;
            }

            m_currentExecution.Delete();
            return true;
        }

        private bool UpdateBreakpoints()
        {
            var changed = false;

            // Keys are copied first because SetBreakpoint removes and re-adds entries, which would
            // break a live enumeration of the dictionary.
            foreach (var lk in m_breakpoints.Keys.ToList())
            {
                changed |= SetBreakpoint(lk);
            }

            return changed;
        }


        private bool SetBreakpoint(ScintillaLineNumber lineNum)
        {
            int markerNum;
            Bitmap htmlResource;
            if (m_currentExecutionLine == lineNum)
            {
                markerNum = BreakpointArrowImage_MarkerId;
                htmlResource = Resources.CodeEditorBreakpointSelected;
            }
            else if (m_currentCallStackFrameLine == lineNum)
            {
                markerNum = BreakpointSubframeArrowImage_MarkerId;
                htmlResource = Resources.CodeEditorBreakpointSubframeArrow;
            }
            else
            {
                markerNum = BreakpointImage_MarkerId;
                htmlResource = Resources.CodeEditorBreakpoint;
            }

            if (m_breakpoints.ContainsKey(lineNum))
            {
                var markerInstance = m_breakpoints[lineNum];

                // If the marker is the same type then do nothing
                if (markerInstance.Marker.Number == markerNum)
                {
                    return false;
                }

                // Otherwise re-generate the marker
                markerInstance.Delete();
                m_breakpoints.Remove(lineNum);
            }

            var newMarker = m_editor.Lines[lineNum.Value].AddMarker(markerNum);
            newMarker.Marker.SetImage(htmlResource, Color.White);
            m_breakpoints.Add(lineNum, newMarker);
            return true;
        }

        /// <summary>
        /// SetBreakpoint compares Marker.Number with these values to tell which image a breakpoint
        /// shows, so each value must stay distinct.
        /// </summary>
        internal const int ExecutionLine_MarkerId = 1;
        internal const int ExecutionArrow_MarkerId = 2;
        internal const int SubframeLine_MarkerId = 3;
        internal const int SubframeArrow_MarkerId = 4;
        internal const int BreakpointImage_MarkerId = 5;
        internal const int BreakpointArrowImage_MarkerId = 6;
        internal const int BreakpointSubframeArrowImage_MarkerId = 7;

        private ScintillaLineNumber m_currentExecutionLine = ScintillaLineNumber.Invalid;
        private ScintillaLineNumber m_currentCallStackFrameLine = ScintillaLineNumber.Invalid;

        private readonly Scintilla m_editor;
        /// <summary>
        /// Keyed by the line number the breakpoint was set on; at most one marker per line.
        /// </summary>
        private readonly Dictionary<ScintillaLineNumber, MarkerInstance> m_breakpoints = new Dictionary<ScintillaLineNumber, MarkerInstance>();
        private bool m_runningFunction;
        private MarkerInstance? m_currentExecution;
        private MarkerInstance? m_currentExecutionImage;
        private MarkerInstance? m_currentCallStackFrame;
        private MarkerInstance? m_currentCallStackFrameImage;

        /// <summary>
        /// Raised from EditorKeyDown when Escape is pressed while a runtime function runs.
        /// </summary>
        public event EventHandler? StopDebugging;
    }

}
