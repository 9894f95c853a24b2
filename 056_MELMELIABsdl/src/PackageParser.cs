/*
 * Collects cell types built from capture descriptions and reports problems through one error
 * event, using a lexer and a native parse handle from Module1. A parser either shares a lexer
 * passed in by its caller (embedded) or creates its own from a file name and forwards that lexer's
 * errors to the same event. CreateCellType and CheckIdentifier send every violation through
 * AddError, which appends the spec reference only in strict mode. Dispose frees the native handle
 * and, unless embedded, the lexer it owns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using System.Text.RegularExpressions;

namespace MELMELIA.Bsdl
{
    unsafe class PackageParser : IDisposable
    {
        /// <summary>
        /// True when the lexer was passed in, so FreeResources leaves disposing it to its owner.
        /// </summary>
        bool m_embedded;
        BsdlLexer m_lexer;

        /// <summary>
        /// Handle from Package_ParseAlloc; it is handed back to Package_ParseFree when resources
        /// are freed.
        /// </summary>
        object m_parserHandle;
        internal bool Done;

        bool m_strict;

        internal bool Strict {
            get { return m_strict; }
            set { m_strict = value; }
        }

        SpecVersion m_spec;
        internal SpecVersion Spec {
            get { return m_spec; }
            set { m_spec = value; }
        }

        // access from parser
        public List<NCCellType> CellTypes;
        public List<string> Extensions;

        internal unsafe string LastToken {
            get {
                // Reads the lexer's current token text and converts it on every access, so the
                // value follows the lexer's position.
                sbyte* tokenText = m_lexer.YYText();
                return InteropUtils.StringFromAnsi(tokenText);
            }
        }

        internal MELMELIA.Common.FileLocation Location {
            get { return m_lexer.Location; }
        }
        internal string Filename {
            get { return m_lexer.Filename; }
        }

        void InitState()
        {
            m_parserHandle = Module1.Package_ParseAlloc();
            CellTypes = new List<NCCellType>();
            // Stays null until something assigns it, so readers must handle null.
            Extensions = null;
        }

        internal void CreateCellType(string id, List<CaptureDesc> captureDesc, int lineNo)
        {
            CellTypeBuilder builder;

            builder = new CellTypeBuilder(id);
            builder.Status = NCCellTypeStatus.User;
            builder.FileName = m_lexer.Filename;

            foreach (CaptureDesc captures in captureDesc)
            {
                // In strict mode a pair already set in the builder is reported, but the later
                // entry still overwrites it below. For example, two captures for the same context
                // and instruction give one error, and the second data source is kept.
                if (m_strict)
                {
                    // duplicate context/instruction pair is not allowed (1149.1-2001 B.10.2.4.1, item f)
                    NCCellInstr instr = captures.Instruction;
                    NCCellContext context = captures.Context;
                    if (builder[context, instr] != NCCellDatasource.None)
                    {
                        object[] parms = new object[] { context, instr, id };
                        FileLocation loc = new MELMELIA.Common.FileLocation(m_lexer.Filename, (uint)lineNo);
                        AddError("1149.1-2001 B.10.2.4.1f", loc, "Context {0}, instruction {1} appears twice in the capture description for cell {2}.", parms);
                    }
                }

                builder[captures.Context, captures.Instruction] = captures.DataSource;
            }

            // A semantic check failure arrives as ApplicationException. The cell type is then not
            // added, and the exception message is reported at the cell's line.
            try
            {
                SpecVersion spec = m_spec;
                MELMELIA.Bsdl.CellTypes.CellSemanticCheck(builder, spec);
                CellTypes.Add(builder.Build());
            }
            catch (ApplicationException e)
            {
                object[] parms = new object[] { };
                FileLocation loc = new MELMELIA.Common.FileLocation(m_lexer.Filename, (uint)lineNo);
                AddError("1149.1-2001 B.10.2.4.1", loc, e.Message, parms);
            }
        }

        internal void CheckIdentifier(string id)
        {
            // Matches any double underscore or a trailing underscore, so "a__b" and "tdi_" are
            // reported while "a_b" passes. Outside strict mode no check is made.
            if (m_strict && Regex.IsMatch(id, "__|(_$)"))
            {
                object[] parms = new object[] { id };
                FileLocation loc = m_lexer.Location;
                AddError("1149.1-2001 B.5.1.1", loc, "Invalid identifier: '{0}'", parms);
            }
        }

        /// <summary>
        /// Add an error message.
        /// </summary>
        /// <param name="specRef">Optional section reference for the spec that was breached</param>
        /// <param name="loc">Location in the loaded model where the error occurred.</param>
        /// <param name="msg">Generated message text.  May contain replaceable strings ({0}).</param>
        internal void AddError(string specRef, FileLocation loc, string msg, params object[] args)
        {
            // For example, strict mode gives "Invalid identifier: 'x_' (1149.1-2001 B.5.1.1)",
            // while non-strict mode gives the message alone.
            string s = string.Format(msg, args);
            if (m_strict && specRef != null)
                s = s + string.Format(" ({0})", specRef);
            var er = new Error(loc, s);
            // If there is no subscriber, the error is dropped.
            OnErrorMessage?.Invoke(er); // in-line handler.
        }

        /// <summary>
        /// Uses the lexer's current position as the error location.
        /// </summary>
        internal void AddError(string specRef, string msg, params object[] args)
        {
            FileLocation loc = m_lexer.Location;
            AddError(specRef, loc, msg, args);
        }

        /// <summary>
        /// Strict stays false here unless set through Strict, and lexer errors are not forwarded by
        /// this parser.
        /// </summary>
        public PackageParser(BsdlLexer lexer) 
        {
            m_embedded = true;
            m_lexer = lexer;
            InitState();
        }
        public PackageParser(IIoContext ioContext, string filename, bool strict)
        {
            m_embedded = false;
            m_lexer = new BsdlLexer(ioContext, filename, filename, strict);
            // Lexer errors reach subscribers through this parser's OnErrorMessage.
            m_lexer.OnErrorMessage += new Action<Error>(LexerErrorHandler);
            m_strict = strict;
            InitState();
        }
        public PackageParser(string filename, bool strict)
        {
            m_embedded = false;
            // Same as the constructor above, but with a BaseIoContext on ".".
            m_lexer = new BsdlLexer(new BaseIoContext("."), filename, filename, strict);
            m_lexer.OnErrorMessage += new Action<Error>(LexerErrorHandler);
            m_strict = strict;
            InitState();
        }

        void LexerErrorHandler(MELMELIA.Common.Error e) {
            OnErrorMessage?.Invoke(e);
        }

        bool m_debug = false;
        public bool Debug {
            get { return m_debug; }
            set { m_debug = value; }
        }

        public event Action<Error> OnErrorMessage;

        /// <summary>
        /// Dispose(false) releases nothing, so only an explicit Dispose frees the handle and lexer.
        /// </summary>
        ~PackageParser()
        {
            Dispose(false);
        }

        private void FreeResources()
        {
            if (!m_embedded)
            {
                m_lexer?.Dispose();
            }
            var p = m_parserHandle;
            if (p != null)
                Module1.Package_ParseFree(p, this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            if (disposing)
            {
                FreeResources();
            }
        }

        public void Dispose()
        {
            // The finalizer is suppressed once resources have been released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
