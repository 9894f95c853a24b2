/*
 * Holds the result of compiling a test argument: a code expression, whose presence alone makes
 * IsCompiled true, plus any errors; Null stands for never compiled.
 */
using MELMELIA.Errors;
using MELMELIA.Common;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System;

namespace MELMELIA.ProjectClasses
{
    public class TestListCompilationState
    {
        public static readonly TestListCompilationState Null = new TestListCompilationState();

        private readonly CodeExpression m_expression;
        private readonly IEnumerable<Error> m_errors;

        public bool IsCompiled => m_expression != null;
        /// <summary>
        /// Only the Null instance leaves the errors field unset, so this yields an empty sequence
        /// rather than null.
        /// </summary>
        public IEnumerable<Error> Errors => m_errors ?? Enumerable.Empty<Error>();

        /// <summary>
        /// For internal Compiler use only.
        /// </summary>
        internal CodeExpression Expression => m_expression;

        private TestListCompilationState()
        {
        }

        internal TestListCompilationState(CodeExpression expression, IEnumerable<Error> errors)
        {
            m_expression = expression;
            m_errors = errors.AgainstNull(nameof(errors));
        }

        /// <summary>
        /// Example: an expression with two errors gives "Compiled (2 errors)".
        /// </summary>
        public override string ToString() => IsCompiled
            ? $"Compiled ({Errors.Count()} errors)"
            : "Not compiled";
    }
}
