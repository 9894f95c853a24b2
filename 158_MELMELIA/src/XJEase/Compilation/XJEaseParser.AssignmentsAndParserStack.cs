namespace MELMELIA.XJEase.Compilation
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using JetBrains.Annotations;
    using MELMELIA.Common;
    using MELMELIA.Errors;
    using MELMELIA.XJEase.Compilation.Parser;
    using MELMELIA.XJEase.Symbols;
    using MELMELIA.XJEase.Target;

    /// <summary>
    /// cslemon generated parser.
    /// </summary>
    internal partial class XJEaseParser : IDisposable
    {
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static ActionEntry[] yyActionTable;

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static yyStateEntry[] yyStateTable;

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly string[] yyTokenName;

        private CodeExpression GetExpressionFromSymbol([NotNull] VariableSymbol declaration)
        {
            CodeExpression expr;

            if (declaration.IsConstant)
            {
                switch (declaration.Visibility)
                {
                    case Visibility.Global:
                        if (m_mode == CompilerMode.Device)
                        {
                            expr = new CodeFieldReferenceExpression(null, "Circuit." + declaration.CodeName);
                            break;
                        }

                        goto case Visibility.Local;
                    case Visibility.Internal:
                    case Visibility.Local:
                        expr = new CodeFieldReferenceExpression(null, declaration.CodeName);
                        break;
                    default:
                        expr = new CodeFieldReferenceExpression(null, declaration.CodeName);
                        break;
                }

                expr = expr.AsConst(declaration.InitialValue);
            }
            else if (IsAssignmentFromNonConstantGlobal(declaration))
            {
                // Warn about assignment to read/write variables
                if (declaration.InitialValue == null)
                {
                    expr = CodeGen.DummyRight(declaration.Type);
                }
                else
                {
                    EmitWarning(WarningId.NonConstantAssignmentExpression, CurrentLocation, declaration.Name);
                    expr = declaration.InitialValue.WrapExpression(CodeGen);
                }
            }
            else
            {
                switch (declaration.Visibility)
                {
                    case Visibility.Global:
                        if (m_mode == CompilerMode.Device)
                        {
                            expr = new CodeFieldReferenceExpression(CodeGenerator.GetDeviceCircuitReference(), declaration.CodeName);
                            break;
                        }
                        goto case Visibility.Local;
                    case Visibility.Internal:
                    case Visibility.Local:
                        expr = new CodeFieldReferenceExpression(CodeGenerator.ThisExpression, declaration.CodeName);
                        break;
                    case Visibility.Function:
                    default:
                        expr = new CodeVariableReferenceExpression(declaration.CodeName);
                        break;
                }

                if (declaration.Type == ExpressionType.Array)
                {
                    expr.AsArrayReference(declaration);
                }
            }

            expr = expr.AsVariableReference(declaration);

            if (declaration.Width > 0)
            {
                expr = expr.OfWidth(declaration.Width);
            }

            return expr;
        }

        private bool IsAssignmentFromNonConstantGlobal([NotNull] VariableSymbol declaration)
            => !declaration.IsConstant && !declaration.IsReadOnly &&
               declaration.Visibility == Visibility.Global &&
               declaration.Type != ExpressionType.Array;

        private bool ReduceBusSymbolExpression(string symbol, out CodeExpression expr)
        {
            VariableSymbol bus   = m_symbols.FindBus(symbol);
            bool           found = bus != null;

            if (!found)
            {
                bus = VariableSymbolFactory.MakeBus(symbol, 1);
            }

            expr = MakeBusSymbolExpression(bus, null);

            return found;
        }

        private CodeExpression MakeBusSymbolExpression(
            [NotNull] VariableSymbol bus,
            BitRangeExpression?      range)
        {
            CodeExpression busRef   = new CodeFieldReferenceExpression(null, bus.CodeName);
            CodeExpression rangeExp = GetOptionalRangeExpression(range);
            uint? width = range.HasValue ? range.Value.Width : bus.Width;

            var busCreate =
                new CodeObjectCreateExpression(typeof(BusRef), busRef, rangeExp)
                    .AsVariableReference(bus)
                    .OfFixedWidth(width);

            if (range == null)
            {
                return busCreate;
            }

            // ReSharper disable once PossibleInvalidOperationException - 'Hasvalue' is checked above
            return busCreate.WithBusRange(range.Value);
        }

        private CodeExpression GetOptionalRangeExpression(BitRangeExpression? range)
        {
            return range != null
                       ? range.Value.CreateExpression()
                       : new CodePrimitiveExpression(null);
        }

        private VariableAssign ReduceAssignment(string name, List<BitRangeExpression> range, CodeExpression initialiser)
        {
            CodeExpression lhs;
            VariableSymbol sym = m_symbols.FindVariable(name);

            if (sym == null)
            {
                SyntaxError($"Unknown identifier '{name}'.");
                ExpressionType type = initialiser.GetXJEaseType();
                lhs = CodeGenerator.DummyLeft(type == ExpressionType.String ? ExpressionType.String : ExpressionType.Integer);
            }
            else if (!sym.IsAssignable)
            {
                SyntaxError($"Cannot assign to non-variable symbol '{name}'.");
                lhs = CodeGenerator.DummyLeft(sym.Type);
            }
            else if (sym.Type == ExpressionType.Array)
            {
                // Arrays can only be assigned if the reference passed in is the exact same array,
                // i.e. array.test = array
                var arrayAssignmentCheck =
                    new ArrayAssignmentCheck(sym.ArrayType, sym.Depth, (uint)(range?.Count ?? 0), initialiser);

                arrayAssignmentCheck.Run();

                if (arrayAssignmentCheck.ErrorMessage != null)
                {
                    SyntaxError($"{arrayAssignmentCheck.ErrorMessage}");
                    lhs = CodeGenerator.DummyLeft(sym.ArrayType);
                    initialiser = CodeGen.DummyRight(ExpressionType.Integer);
                }
                else
                {
                    lhs = ReduceSymbolExpression(name, 0, false);   // false indicates no magic 'nonliteral' support
                }
            }
            else if (sym.Type != initialiser.GetXJEaseType())
            {
                ExpressionType rhsType = initialiser.GetXJEaseType();
                SyntaxError($"Cannot assign {rhsType.GetOutputFormat()} type expression to {sym.Type.GetOutputFormat()} type variable.");
                lhs = CodeGenerator.DummyLeft(sym.Type);
            }
            else
            {
                lhs = ReduceSymbolExpression(name, 0, false);   // false indicates no magic 'nonliteral' support
            }

            return new VariableAssign { Lhs = lhs, LhsBitRange = range, Rhs = initialiser };
        }

        private XJEaseStatement CreateAssignment(VariableAssign assign)
        {
            if (assign.LhsBitRange == null || assign.LhsBitRange.Count <= assign.Lhs.GetArrayDepth())
            {
                CheckAssignment(assign.Lhs, null, assign.Rhs, null);
            }
            else
            {
                CheckAssignment(assign.Lhs, assign.LhsBitRange.Last(), assign.Rhs, null);
            }

            if (assign.Lhs.GetXJEaseType() == ExpressionType.Array)
            {
                CheckArrayIndexer(assign.Lhs, assign.LhsBitRange);
            }

            return assign.CreateStatement(CodeGen);
        }

        private void CheckAssignment(
            CodeExpression    dest,
            BitRangeExpression? dRange,
            CodeExpression    src,
            BitRangeExpression? sRange)
        {
            // Determine destination width (or arraydepth), add in bus ranges
            bool error = false;

            try
            {
                uint dWidth;

                if (dRange.HasValue)
                {
                    if (dRange.Value.IsConst)
                    {
                        dWidth = dRange.Value.Width.Value;
                    }
                    else     // range is known at run-time, can't do compile-time checks
                    {
                        return;
                    }
                }
                else
                {
                    if (dest.GetXJEaseType() == ExpressionType.Array)
                    {
                        return;
                    }

                    dWidth = dest.GetWidth() ?? 0;
                }

                // ReSharper disable PossibleInvalidOperationException
                uint sWidth;

                if (sRange.HasValue)
                {
                    if (sRange.Value.IsConst)
                    {
                        sWidth = sRange.Value.Width.Value;
                    }
                    else     // range is known at run-time, can't do compile-time checks
                    {
                        return;
                    }
                }
                else
                {
                    sWidth = src.GetWidth() ?? 0;
                }

                // Ok at this point we have 2 bit-widths
                // We want to check sRange and dRange against each other and against the dWidth and sWidth variables
                if (dRange != null && sRange != null)
                {
                    if (sWidth != dWidth)
                    {
                        error = true;
                    }
                }
                else
                {
                    if ((src.IsFixedWidth() || src.IsConst()) && dest.IsFixedWidth() && dWidth != 0 && dWidth < sWidth)
                    {
                        error = true;
                    }
                    else if (dRange != null && src.IsFixedWidth() && dWidth < sWidth)
                    {
                        error = true;
                    }
                    else if (sRange != null && dest.IsFixedWidth() && dWidth < sWidth)
                    {
                        error = true;
                    }
                }

                // ReSharper restore PossibleInvalidOperationException

                if (error)
                {
                    SyntaxError("Assignment - bit ranges don't match.");
                }
            }
            catch (XJEaseRuntimeException xre)
            {
                SyntaxError(xre);
            }
        }

        private void CheckArrayIndexer(CodeExpression dest, List<BitRangeExpression> dRange)
        {
            if (dRange == null)
            {
                return;
            }

            uint arrayDepth = dest.GetArrayDepth();

            if (dRange.Count > arrayDepth + 1)
            {
                SyntaxError("Array depth mismatch.");
            }

            for (int i = 0; i < dRange.Count && i < arrayDepth; i++)
            {
                if (dRange[i].End != null)
                {
                    SyntaxError("Array index must be type INT.");
                }
            }
        }

        private uint? ReduceVariableWidth(CodeExpression expr, int lineNo)
        {
            if (!expr.IsConst())
            {
                SyntaxError(MakeLocation(lineNo), "Only constant widths allowed.");
                return null;
            }

            if (expr.GetXJEaseType() != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(lineNo), "Width must be an integer.");
                return null;
            }

            XJInteger.IntValue intVal = expr.UnwrapConstInt();

            if (intVal.ValueWidth > 32)       // well, can't have more bits than an X86 register right? :)
            {
                SyntaxError(MakeLocation(lineNo), "Integer too large - maximum integer width is 2^32.");
                return null;
            }

            return intVal.GetValue32();
        }

        protected void Initialise()
        {
            stack = new XJEaseStackEntry[StackDepth];
            for (int i = 0; i < StackDepth; i++)
            {
                stack[i] = new XJEaseStackEntry();
            }
        }

        protected void Uninitialise()
        {
            while (idx >= 0) yy_pop_parser_stack();
        }

        public void EnableTrace(TextWriter writer, string tracePrompt)
        {
            m_writer = writer;
            m_tracePrompt = tracePrompt;
        }

        [Conditional("DEBUG")]
        private void Trace(string format, params object[] args)
        {
            if (m_writer != null)
            {
                m_writer.Write(m_tracePrompt);
                m_writer.WriteLine(format, args);
            }
        }

        [Conditional("DEBUG")]
        private void TraceReduce(string output)
        {
        }

        [Conditional("DEBUG")]
        private void TraceStack()
        {
            var sb = new StringBuilder("Stack:");
            for (int i = 1; i <= idx; i++)
            {
                sb.AppendFormat(" {0}", yyTokenName[stack[i].major]);
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_destructor(
            int yymajor,              /* Type code for object to destroy */
            MinorType yypminor)       /* The object being destroyed */
        {
            switch (yymajor)
            {
                /* no data ever associated with this token... */
            }
        }

        /*
        ** Pop the parser's stack top item and return its major code.  */
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_pop_parser_stack()
        {
            if (idx < 0) return 0;

            Debug.Assert(idx >= 0);
            Debug.Assert((StackDepth - idx - 1) == stack[idx].stateno);

            int yymajor = top.major;

            yy_destructor(yymajor, top.minor);
            idx--;
            if (idx >= 0)
                top = stack[idx];

            return yymajor;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_find_parser_action(int iLookAhead)   /* Look up an action */
        {
            yyStateEntry s = yyStateTable[top.stateno];

            if (iLookAhead != NoCode)
            {
                ActionEntry action = yyActionTable[s.HashtblStart + (iLookAhead & s.Mask)];
                for (; ; )
                {
                    if (action.Lookahead == iLookAhead)
                    {
                        return action.Action;
                    }
                    if (action.Next < 0) break;
                    action = yyActionTable[action.Next];
                }
            }
            else if (s.Mask != 0 || yyActionTable[s.HashtblStart].Lookahead != NoCode)
            {
                return (int)ActionCount; // Action count is an invalid state that causes to do a reduce.
            }
            return s.ActionDefault;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_shift(
            int yyNewState,           /* The new state to shift in */
            int yyMajor,              /* The major token to shift in */
            MinorType yypMinor)       /* Pointer to the minor token to shift in */
        {
            idx++;
            if (idx >= StackDepth)
            {
                idx--;
                top = stack[idx];
                while (idx >= 0) yy_pop_parser_stack();
                /* Here code is inserted which will execute if the parser
                ** stack ever overflows */
                throw new ParseException("Parser Stack Overflow");
            }

            top = stack[idx];
            top.stateno = yyNewState;
            top.major = yyMajor;
            top.minor = yypMinor;
        }
    }
}
