using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation
{
    internal class CodeLineFormatter : ISourcePipelineStage
    {
        #region Constructor

        public CodeLineFormatter()
        {
        }

        #endregion

        #region Disposal

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Held lines are flushed before the subject is disposed so nothing queued is lost; the
        /// flag is set even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                Flush();
                m_output.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion


        #region Format for loops

        /// <summary>
        /// Records where ProcessLine is in a pattern: For1 holds a `for (` line, For2 also holds
        /// its condition line, Else holds an `else {` line plus blank lines, and Continuation holds
        /// lines ending in a space.
        /// </summary>
        private enum State
        {
            Start,
            For1,
            For2,
            Else,
            Continuation
        }

        /// <summary>
        /// True only when the line is its leading tabs followed by exactly `for (`; for example,
        /// two tabs plus `for (` is 7 characters, and 7 - 5 = 2 matches the tab count.
        /// </summary>
        private static bool IsForLoopStart(string line, int tabs)
        {
            if (tabs != line.Length - 5)
                return false;
            return line.EndsWith("for (");
        }

        private static bool IsElse(string line, int tabs)
        {
            if (tabs != line.Length - 6)
                return false;
            return line.EndsWith("else {");
        }

        /// <summary>
        /// Accepts a line with at least two semicolons after the indent and only spaces after the
        /// second, as in `int i = 0; i &lt; n;`.
        /// </summary>
        private static bool IsForCondition(string line, int tabs)
        {
            int i1 = line.IndexOf(';', tabs);
            if (i1 < 0)
                return false;
            int i2 = line.IndexOf(';', i1 + 1);
            if (i2 < 0)
                return false;
            int i3 = i2 + 1;
            while (i3 < line.Length && line[i3] == ' ')
                i3++;
            return i3 == line.Length;
        }

        private static bool IsForConditionEnd(string line, int tabs)
        {
            if (tabs != line.Length - 3)
                return false;
            return line.EndsWith(") {");
        }

        /// <summary>
        /// True when everything after the leading tabs is spaces, including an empty line.
        /// </summary>
        private static bool IsBlankLine(string line, int tabs)
        {
            for (int i = tabs; i < line.Length; i++)
            {
                if (line[i] != ' ')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Matches a line whose first non-tab text starts with `#line`.
        /// </summary>
        private static bool IsLinePragma(string line, int tabs)
        {
            if (tabs >= line.Length)
                return false;
            return line[tabs] == '#'
                && line[tabs + 1] == 'l'
                && line[tabs + 2] == 'i'
                && line[tabs + 3] == 'n'
                && line[tabs + 4] == 'e';
        }

        private void ProcessLine(string line)
        {
            // Only tab characters count toward the indent that the matchers compare; leading
            // spaces do not.
            int tabs = 0;
            while (tabs < line.Length && line[tabs] == '\t')
                tabs++;

            switch (m_state)
            {
                case State.Start:
                    if (IsForLoopStart(line, tabs))
                    {
                        // Flushing before queuing keeps earlier held lines ahead of the new
                        // pattern's first line.
                        Flush();
                        m_queuedLines.Add(line);
                        m_state = State.For1;
                        return;
                    }
                    else if (IsElse(line, tabs))
                    {
                        Flush();
                        m_queuedLines.Add(line);
                        m_state = State.Else;
                        return;
                    }
                    else if (line.EndsWith(" "))
                    {
                        m_queuedLines.Add(line);
                        m_indentCount = tabs;
                        m_state = State.Continuation;
                        return;
                    }
                    break;

                // If the next line is not a for condition, the held `for (` is released and this
                // line passes through without being tested as a new pattern start.
                case State.For1:
                    if (IsForCondition(line, tabs))
                    {
                        m_queuedLines.Add(line);
                        m_state = State.For2;
                        return;
                    }
                    m_state = State.Start;
                    break;

                case State.For2:
                    if (IsForConditionEnd(line, tabs) && m_queuedLines.Count == 2)
                    {
                        // Example: `\t\tfor (`, `\t\t\tint i = 0; i < n;` and `\t\t) {` become
                        // `\t\tfor ( int i = 0; i < n; ) {`.
                        string s = m_queuedLines[0] + " "
                            + m_queuedLines[1].TrimStart() + " "
                            + line.TrimStart();
                        m_output.OnNext(s);
                        m_queuedLines.Clear();
                        m_state = State.Start;
                        return;
                    }
                    m_state = State.Start;
                    break;

                case State.Else:
                    if (IsBlankLine(line, tabs))
                    {
                        m_queuedLines.Add(line);
                        return;
                    }
                    else if (IsLinePragma(line, tabs))
                    {
                        string s = (line[0] == '\t') ? line.Substring(1) : line;
                        m_output.OnNext(s);
                        Flush();
                    }
                    m_state = State.Start;
                    break;

                case State.Continuation:
                    // Continuation lines must be at least three tabs deeper than the first line; a
                    // shallower line ends the pattern and releases the held lines unchanged.
                    if (tabs >= m_indentCount + 3)
                    {
                        m_queuedLines.Add(line);
                        if (!line.EndsWith(" "))
                        {
                            // The first line keeps its indent and trailing space, and later lines
                            // lose their leading whitespace and are passed to StringJoin with a
                            // space; for example, `\tx = a + ` followed by `\t\t\t\tb;` gives `\tx
                            // = a + b;`.
                            string joined = m_queuedLines[0]
                                + m_queuedLines
                                    .Skip(1)
                                    .Select(x => x.TrimStart())
                                    .StringJoin(" ");
                            m_output.OnNext(joined);
                            m_queuedLines.Clear();
                            m_state = State.Start;
                        }
                        return;
                    }
                    m_state = State.Start;
                    break;
            }

            // Every line not consumed above ends up here: held lines are released first to keep
            // input order, then the line itself is emitted.
            Flush();
            m_output.OnNext(line);
        }

        private void Flush()
        {
            foreach (string line in m_queuedLines)
                m_output.OnNext(line);
            m_queuedLines.Clear();
        }

        #endregion

        #region IObserver<string>, IObservable<string>

        public void OnCompleted()
        {
            // Held lines are flushed before completion, since no later line can finish their
            // pattern.
            Flush();
            m_output.OnCompleted();
        }

        public void OnError(Exception error)
        {
            // Errors are forwarded without flushing the held lines.
            m_output.OnError(error);
        }

        public void OnNext(string value)
        {
            ProcessLine(value);
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
            return m_output.Subscribe(observer);
        }

        #endregion

        private bool m_isDisposed;

        private readonly Subject<string> m_output = new Subject<string>();

        /// <summary>
        /// Starts at Start, the enum's default value.
        /// </summary>
        private State m_state;

        /// <summary>
        /// Lines held while a pattern is undecided; emptied whenever a pattern completes or Flush
        /// runs.
        /// </summary>
        private readonly List<string> m_queuedLines = new List<string>();

        /// <summary>
        /// Tab depth of the first line in a continuation run.
        /// </summary>
        private int m_indentCount;
    }
}
