using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation.Parser
{
    /// <summary>
    /// One parsed ELSIF branch holding its condition, its body and the source line it started on.
    /// </summary>
    internal struct ElsifClause
    {
        public readonly CodeExpression Condition;
        public readonly List<CodeStatement> Statements;
        public readonly int LineNo;

        public ElsifClause(CodeExpression condition, List<CodeStatement> stmts, int lineNo)
        {
            Condition = condition;
            Statements = stmts;
            LineNo = lineNo;
        }

        public CodeConditionStatement CreateStatement()
        {
            // Builds a condition statement with no false branch; ToArray copies the list, so later
            // changes to Statements do not reach the built statement.
            return new CodeConditionStatement(Condition, Statements.ToArray());
        }

        public override string ToString()
        {
            return $"ELSIF {Condition.GenerateCode()}";
        }
    }

    internal partial class FunctionDefinition
    {
        /// <summary>
        /// Validity rests only on Function being non-null; Statements stays null until a body is
        /// assigned.
        /// </summary>
        public bool IsValid => Function != null;

        public List<CodeStatement> Statements;

        public FunctionDefinition(FunctionSymbol function)
        {
            Function = function;
            Statements = null;
        }

        /// <summary>
        /// Throws if Function is null, so check IsValid before printing.
        /// </summary>
        public override string ToString() { return Function.ToString(); }
    }

    /// <summary>
    /// Pairs optional display text with the circuit items a link refers to; Text is null when no
    /// text was given.
    /// </summary>
    internal struct LinkInfo
    {
        public readonly CodeExpression Text;
        public readonly List<CircuitItemRef> ItemRefs;

        public LinkInfo(CircuitItemRef itemRef) : this(null, itemRef) { }

        /// <summary>
        /// A single item ref is wrapped in a one-element list, so ItemRefs is a list whichever
        /// constructor is used.
        /// </summary>
        public LinkInfo(CodeExpression text, CircuitItemRef itemRef) : this(text, new List<CircuitItemRef>(1) { itemRef }) { }

        public LinkInfo(List<CircuitItemRef> itemRefs) : this(null, itemRefs) { }

        public LinkInfo(CodeExpression text, List<CircuitItemRef> itemRefs)
        {
            Text = text;
            ItemRefs = itemRefs;
        }
    }

    /// <summary>
    /// One pin operation of a set statement: the kind of access, the pin number, and for a write
    /// the value or for a read the destination and an optional bit range.
    /// </summary>
    internal class PinAccess : AccessBase
    {
        /// <summary>
        /// Builds a new instance on each call, with access type None and pin 0.
        /// </summary>
        public static PinAccess Invalid { get { return new PinAccess(SetAccessType.None, 0, null, null); } }
        public readonly uint Pin;
        public readonly CodeExpression Expression;
        public readonly BitRangeExpression? Range;
        /// <summary>
        /// Pin n maps to bit n-1, so pin 3 gives 1 &lt;&lt; 2 = 4; pin 0 gives a shift count of -1,
        /// which C# masks to 31, giving 0x80000000.
        /// </summary>
        public uint MaskBit { get { return (1U << ((int)Pin - 1)); } }

        /// <summary>
        /// Private, so instances come only from Invalid and the factory methods below.
        /// </summary>
        PinAccess(SetAccessType type, uint pin, CodeExpression expression = null, BitRangeExpression? range = null)
            : base(type)
        {
            Pin = pin;
            Expression = expression;
            Range = range;
        }

        public static PinAccess Write(uint pin, CodeExpression value)
        {
            return new PinAccess(SetAccessType.Write, pin, value);
        }

        public static PinAccess Input(uint pin)
        {
            return new PinAccess(SetAccessType.Input, pin);
        }

        /// <summary>
        /// inputRead chooses InputRead over OutputRead; dest is kept in Expression and range in
        /// Range.
        /// </summary>
        public static PinAccess Read(uint pin, CodeExpression dest, BitRangeExpression? range, bool inputRead)
        {
            return new PinAccess(inputRead ? SetAccessType.InputRead : SetAccessType.OutputRead, pin, dest, range);
        }

        /// <summary>
        /// Prints the access type and pin, then ", name" only for field or variable references,
        /// then the range in brackets if one is set, e.g. "Write 3" or "OutputRead 2, v".
        /// </summary>
        public override string ToString()
        {
            string exprNameStr = "";
            string rangeStr = "";
            if (Expression is CodeFieldReferenceExpression fieldExpr)
            {
                exprNameStr = fieldExpr != null ? ", " + fieldExpr.FieldName : "";
            }
            else
            {
                if (Expression is CodeVariableReferenceExpression varExpr)
                {
                    exprNameStr = varExpr != null ? ", " + varExpr.VariableName : "";
                }
            }
            rangeStr = Range != null ? "[" + Range.ToString() + "]" : "";

            return $"{Type} {Pin}{exprNameStr}{rangeStr}";
        }

    }

    /// <summary>
    /// Holds either an expression or a bit range: the expression constructor sets IsExpression and
    /// leaves Range null, and the range constructor does the reverse.
    /// </summary>
    internal struct RawJtagAssignment
    {
        public readonly bool IsExpression;
        public readonly CodeExpression Expression;
        public readonly BitRangeExpression? Range;

        public RawJtagAssignment(CodeExpression expr)
        {
            IsExpression = true;
            Expression = expr;
            Range = null;
        }

        public RawJtagAssignment(BitRangeExpression? range)
        {
            IsExpression = false;
            Expression = null;
            Range = range;
        }
    }

    /// <summary>
    /// Collects the bus and pin accesses of one set statement in the order they are added, with the
    /// statement's line number.
    /// </summary>
    internal struct SetStatementInfo
    {
        public readonly int LineNo;
        public List<AccessBase> AllAccesses;

        public SetStatementInfo(BusAccess access, int lineNo)
        {
            LineNo = lineNo;
            AllAccesses = new List<AccessBase>() { access };
        }

        public SetStatementInfo(PinAccess access, int lineNo)
        {
            LineNo = lineNo;
            AllAccesses = new List<AccessBase>() { access };
        }

        public SetStatementInfo(List<PinAccess> accesses, int lineNo)
        {
            LineNo = lineNo;
            AllAccesses = new List<AccessBase>();
            AllAccesses.AddRange(accesses);
        }

        /// <summary>
        /// A default instance has AllAccesses null, hence the check. Once the list exists, copies
        /// of this struct share it, so an access added through one copy is seen by all of them.
        /// </summary>
        public SetStatementInfo Add(BusAccess access)
        {
            if (AllAccesses == null)
            {
                AllAccesses = new List<AccessBase> { access };
            }
            else
            {
                AllAccesses.Add(access);
            }

            return this;
        }

        public SetStatementInfo Add(PinAccess access)
        {
            if (AllAccesses == null)
            {
                AllAccesses = new List<AccessBase> { access };
            }
            else
            {
                AllAccesses.Add(access);
            }

            return this;
        }

        /// <summary>
        /// Adds the pin accesses in list order after any already held.
        /// </summary>
        public SetStatementInfo Add(List<PinAccess> accesses)
        {
            if (AllAccesses == null)
            {
                AllAccesses = new List<AccessBase>();
            }

            AllAccesses.AddRange(accesses);

            return this;
        }
    }

    /// <summary>
    /// One CASE arm of a switch. A null Values list marks the default arm, while an empty list is a
    /// normal arm whose condition is the constant 0.
    /// </summary>
    internal struct SwitchCaseClause
    {
        public List<SwitchCaseValue> Values { get; }
        public FileLocation Location { get; }
        public List<CodeStatement> Statements { get; }
        public bool IsDefault => Values == null;

        public SwitchCaseClause(List<SwitchCaseValue> values, FileLocation location, List<CodeStatement> stmts)
        {
            Values = values;
            Location = location;
            Statements = stmts;
        }

        public static SwitchCaseClause CreateDefault(FileLocation location, List<CodeStatement> stmts)
        {
            return new SwitchCaseClause(null, location, stmts);
        }

        /// <summary>
        /// Passes when the switch type is unknown or for the default arm; otherwise every value,
        /// including a range's upper bound, must have exactly that type, and an empty list passes
        /// because All over nothing is true.
        /// </summary>
        public bool CheckType(ExpressionType type)
        {
            if (type == ExpressionType.Unknown || Values == null) { return true; }

            return (from v in Values
                    select v.CheckType(type)).All((x) => x);
        }

        public CodeConditionStatement CreateStatement(CodeExpression switchExpr, CodeGenerator codeGen)
        {
            return new CodeConditionStatement(CreateExpression(switchExpr, codeGen), Statements.ToArray()) { LinePragma = codeGen.MakeLinePragma(Location) };
        }

        /// <summary>
        /// Joins the value tests with bitwise OR, so values 1, 2 and 5..7 on s give ((s == 1) | (s
        /// == 2)) | ((s &gt;= 5) &amp; (s &lt;= 7)).
        /// </summary>
        private CodeExpression CreateExpression(CodeExpression switchExpr, CodeGenerator codeGen)
        {
            if (Values.Count == 0)
            {
                return codeGen.GetConstantInteger(0);
            }

            CodeExpression expr = Values[0].CreateExpression(switchExpr);
            for (int i = 1; i < Values.Count; i++)
            {
                expr = new CodeBinaryOperatorExpression(expr, CodeBinaryOperatorType.BitwiseOr, Values[i].CreateExpression(switchExpr));
            }
            return expr;
        }
    }

    /// <summary>
    /// Either a single value (Upper null) or an inclusive range from Lower to Upper; Lower must not
    /// be null.
    /// </summary>
    internal struct SwitchCaseValue
    {
        public readonly CodeExpression Lower;
        public readonly CodeExpression Upper;

        public SwitchCaseValue(CodeExpression expr) : this(expr, null) { }

        public SwitchCaseValue(CodeExpression lower, CodeExpression upper)
        {
            Guard.AgainstNull(lower, nameof(lower));
            Lower = lower;
            Upper = upper;
        }

        public bool CheckType(ExpressionType type)
        {
            return ((Lower.GetXJEaseType() == type)
                    && (Upper == null || Upper.GetXJEaseType() == type));
        }

        /// <summary>
        /// Builds s == Lower for a single value, or (s &gt;= Lower) &amp; (s &lt;= Upper) for a
        /// range, and marks the result with the XJEase Integer type.
        /// </summary>
        public CodeExpression CreateExpression(CodeExpression switchExpr)
        {
            CodeExpression expr;
            if (Upper == null)
            {
                expr = new CodeBinaryOperatorExpression(switchExpr, CodeBinaryOperatorType.IdentityEquality, Lower);
            }
            else
            {
                expr = (new CodeBinaryOperatorExpression(
                         new CodeBinaryOperatorExpression(switchExpr, CodeBinaryOperatorType.GreaterThanOrEqual, Lower),
                         CodeBinaryOperatorType.BitwiseAnd,
                         new CodeBinaryOperatorExpression(switchExpr, CodeBinaryOperatorType.LessThanOrEqual, Upper)));
            }

            return expr.OfXJEaseType(ExpressionType.Integer);
        }
    }

    /// <summary>
    /// Array assignment check for arrays set up outside any function. On top of the base checks it
    /// requires an initialiser list that uses no other array and holds only constants, and throws
    /// ArrayExpressionException otherwise.
    /// </summary>
    internal class TopLevelArrayAssignmentCheck : ArrayAssignmentCheck
    {
        public TopLevelArrayAssignmentCheck(ExpressionType arrayType, uint arrayDepth, uint targetDepth, CodeExpression source) : base(arrayType, arrayDepth, targetDepth, source)
        { }

        protected override void RunAdditionalChecks(ArrayExpression expression)
        {
            base.RunAdditionalChecks(expression);
            CheckArrayDoesNotReferenceOtherArrays(expression);
            CheckInitialisersAreConstant(expression);
        }

        void CheckArrayDoesNotReferenceOtherArrays(ArrayExpression expression)
        {
            // A missing initialiser is rejected with the same message as one that references
            // another array.
            if (expression.Initialisation == null || expression.HasArrayReferenceInitialiser())
            {
                throw new ArrayExpressionException("Cannot initialise one array from another outside of a function.");
            }
        }

        private static void CheckInitialisersAreConstant(ArrayExpression expression)
        {
            expression.Initialisation?.ForEach(CheckInitialisersAreConstant);
        }

        /// <summary>
        /// Walks nested initialisers recursively: values of Unknown type pass, and any other
        /// non-array value must be constant, so {1, {2, x}} with x a variable fails at x.
        /// </summary>
        private static void CheckInitialisersAreConstant(CodeExpression source)
        {
            var srcType = source.GetXJEaseType();
            if (srcType == ExpressionType.Array)
            {
                source.GetArrayInitialisation()?.ForEach(CheckInitialisersAreConstant);
                return;
            }
            else if (srcType != ExpressionType.Unknown)
            {
                if (source.IsConst() == false)
                {
                    throw new ArrayExpressionException("Initial value must be a constant.");
                }
            }
        }
    }

    /// <summary>
    /// One assignment of the form lhs[selectors] = rhs. LhsBitRange holds the bracketed selectors
    /// in order: for an array the first Depth entries pick an element and any further entry selects
    /// bits of it, and for a scalar the last entry selects bits.
    /// </summary>
    internal struct VariableAssign
    {
        public CodeExpression Lhs;
        public List<BitRangeExpression> LhsBitRange;
        public CodeExpression Rhs;
        public bool IgnoreLhsWidth;

        /// <summary>
        /// Chooses between three lowerings: a bit write into an array element when there are more
        /// selectors than the array depth (depth 1 with a[i][k] writes bits k of a[i]), a copy of
        /// an array or sub-array otherwise, and a scalar assignment for non-array targets.
        /// </summary>
        public XJEaseStatement CreateStatement(ICodeGenerator codeGen)
        {
            VariableSymbol lhsSymbol = Lhs.GetVariableSymbol();
            if (Lhs.GetXJEaseType() == ExpressionType.Array)   // Array Assignment
            {
                if (lhsSymbol == null)
                {
                    // With no symbol, the LHS itself is returned as an expression statement
                    // through the implicit conversion.
                    return Lhs;
                }

                if (LhsBitRange != null && lhsSymbol.Depth < LhsBitRange.Count)
                {
                    return CreateArrayWithBitRange(lhsSymbol, codeGen);
                }

                return DeepCopyArray();
            }
            else
            {
                return CreateRhsScalarExpression(lhsSymbol);
            }
        }

        /// <summary>
        /// Nests one indexer per selector, so a with selectors i and j gives a[i][j]; LhsBitRange
        /// must hold at least one entry.
        /// </summary>
        public CodeExpression ArrayIndexer()
        {
            CodeArrayIndexerExpression array = new CodeArrayIndexerExpression(Lhs, LhsBitRange[0].CreateExpression());
            for (int i = 1; i < LhsBitRange.Count; i++)
            {
                array = new CodeArrayIndexerExpression(array, LhsBitRange[i].CreateExpression());
            }

            return array;
        }

        /// <summary>
        /// Uses the last selector, or an empty BitRangeExpression when there are none; a null Start
        /// means the whole value is assigned rather than some of its bits.
        /// </summary>
        private CodeStatement CreateRhsScalarExpression(VariableSymbol lhsSymbol)
        {
            var bitRange = LhsBitRange?[LhsBitRange.Count - 1] ?? new BitRangeExpression();

            if (bitRange.Start == null)
            {
                CodeExpression rhs = Rhs;
                var lhsType = Lhs.GetXJEaseType();

                // Integer targets get rhs.ExpandWidth(lhs.Width) unless IgnoreLhsWidth is set;
                // with it set, integers get a cast to the LHS code type as strings always do, and
                // other types are assigned as they are.
                if (lhsType == ExpressionType.Integer && !IgnoreLhsWidth)
                {
                    rhs = new CodeMethodInvokeExpression(rhs, "ExpandWidth", new CodePropertyReferenceExpression(Lhs, "Width"));
                }
                else if (lhsType == ExpressionType.Integer || lhsType == ExpressionType.String)
                {
                    rhs = new CodeCastExpression(Lhs.GetCodeType().Name, rhs);
                }

                return new CodeAssignStatement(Lhs, rhs);
            }

            // A partial write changes the variable in place, so its symbol is marked mutable;
            // CreateArrayWithBitRange passes null here because its target is a temporary.
            if (lhsSymbol != null)
            {
                lhsSymbol.IsMutable = true;
            }

            // Bit ranges on integers become SetBits and character ranges on strings become
            // SetChars; any other type throws.
            switch (Lhs.GetXJEaseType())
            {
                case ExpressionType.Integer:
                    return new CodeMethodInvokeExpression(Lhs, "SetBits", bitRange.CreateExpression(), Rhs).ToStatement();
                case ExpressionType.String:
                    return new CodeMethodInvokeExpression(Lhs, "SetChars", bitRange.CreateExpression(), Rhs).ToStatement();
                default:
                    throw new InternalCompilerException("Invalid type in bit assignment: " + Lhs.GetXJEaseType().ToString());
            }
        }

        /// <summary>
        /// Emits three statements: copy the selected element into a temporary of the mutable
        /// element type, apply the bit write to the temporary through the scalar path, then store
        /// the temporary back, e.g. tmp = a[i]; tmp.SetBits(k, rhs); a[i] = tmp for an integer
        /// array of depth 1.
        /// </summary>
        private XJEaseStatement CreateArrayWithBitRange(VariableSymbol lhsSymbol, ICodeGenerator codeGen)
        {
            var lhsType = Lhs.GetXJEaseType();
            if (lhsSymbol == null)
            {
                return Lhs;
            }

            CodeArrayIndexerExpression array = new CodeArrayIndexerExpression(Lhs, LhsBitRange[0].CreateExpression());
            for (int i = 1; i < lhsSymbol.Depth; i++)
            {
                array = new CodeArrayIndexerExpression(array, LhsBitRange[i].CreateExpression());
            }

            string name = codeGen.GetTemporaryVariableName("arrayValue");
            // Giving the temporary the element type lets the scalar path choose SetBits or
            // SetChars for it.
            CodeVariableReferenceExpression exprRef = new CodeVariableReferenceExpression(name).OfXJEaseType(Lhs.GetArrayType());

            var tmpVarStmt = new CodeVariableDeclarationStatement(Lhs.GetArrayType().ToMutableCodeType().Name, name, array);
            var bitAssignStmt = new VariableAssign { Lhs = exprRef, LhsBitRange = new List<BitRangeExpression>() { LhsBitRange[LhsBitRange.Count - 1] }, Rhs = Rhs };

            CodeArrayIndexerExpression result = new CodeArrayIndexerExpression(Lhs, LhsBitRange[0].CreateExpression());
            for (int i = 1; i < lhsSymbol.Depth; i++)
            {
                result = new CodeArrayIndexerExpression(result, LhsBitRange[i].CreateExpression());
            }

            var arrayAssignStmt = new CodeAssignStatement(result, exprRef);

            return new XJEaseStatement(tmpVarStmt, bitAssignStmt.CreateRhsScalarExpression(null), arrayAssignStmt);
        }

        /// <summary>
        /// The remaining depth is the array depth minus the selectors used; CreateStatement only
        /// calls this when the selectors do not exceed the depth, so the uint subtraction does not
        /// wrap. A non-zero remaining depth means the target is itself an array: without an
        /// initialiser list the RHS goes through a constructor of the wrapped array type, and with
        /// one it is emitted as an initialiser of that depth. Depth 2 with a[i] = src gives
        /// remaining depth 1.
        /// </summary>
        private XJEaseStatement DeepCopyArray()
        {
            VariableSymbol lhsSymbol = Lhs.GetVariableSymbol();
            uint bitAssignDepth = (uint)(LhsBitRange != null ? LhsBitRange.Count : 0);

            try
            {
                if (lhsSymbol.Depth - bitAssignDepth != 0)
                {
                    ArrayExpression initLiteral = new ArrayExpression(lhsSymbol.ArrayType, lhsSymbol.Depth - bitAssignDepth, Rhs.GetArrayInitialisation());

                    if (Rhs.GetArrayInitialisation() == null)
                    {
                        return new CodeAssignStatement(
                            LhsBitRange != null ? ArrayIndexer() : Lhs,
                            new CodeObjectCreateExpression(initLiteral.WrapDeclaration(lhsSymbol.Depth - bitAssignDepth), Rhs)
                        );
                    }
                    else
                    {
                        return new CodeAssignStatement(
                                LhsBitRange != null ? ArrayIndexer() : Lhs,
                                initLiteral.WrapInitialiser(lhsSymbol.Depth - bitAssignDepth)
                           );
                    }
                }

                // Remaining depth 0 means a single element is assigned directly.
                return new CodeAssignStatement(LhsBitRange != null ? ArrayIndexer() : Lhs, Rhs);
            }
            catch (ArrayExpressionException e)
            {
                // An array shape error at this point becomes an InternalCompilerException carrying
                // the original message.
                throw new InternalCompilerException("DeepCopyArray with invalid array:" + e.Message);
            }
        }
    }

    /// <summary>
    /// Name, optional width and location are fixed at construction; type, array type, depth and
    /// initial value are public fields filled in afterwards.
    /// </summary>
    internal class VariableDeclaration
    {
        public readonly string Name;
        public readonly uint? Width;
        public readonly FileLocation Location;
        public ExpressionType Type;
        public ExpressionType ArrayType;
        public uint Depth;
        public CodeExpression Value;

        public VariableDeclaration(string name, uint? width, FileLocation location)
        {
            Name = name;
            Width = width;
            Location = location;
        }

        /// <summary>
        /// For a variable x of width 8 the output is the type's output format followed by " x WIDTH
        /// 8"; the width part is left out when Width is null.
        /// </summary>
        public override string ToString()
        {
            string str = $"{Type.GetOutputFormat()} {Name}";
            if (Width != null) { str += $" WIDTH {Width}"; }
            return str;
        }
    }

    /// <summary>
    /// Holds one statement or several. default(XJEaseStatement) has both fields null.
    /// </summary>
    internal struct XJEaseStatement : IEnumerable<CodeStatement>
    {
        /// <summary>
        /// Each constructor sets only one of Single and Multiple, and the enumerator checks Single
        /// first.
        /// </summary>
        public readonly CodeStatement Single;
        public readonly CodeStatement[] Multiple;

        public XJEaseStatement(CodeStatement stmt)
        {
            Single = stmt;
            Multiple = null;
        }

        public XJEaseStatement(CodeExpression expr)
        {
            Single = expr.ToStatement();
            Multiple = null;
        }

        public XJEaseStatement(params CodeStatement[] stmts)
        {
            Single = null;
            Multiple = stmts;
        }

        /// <summary>
        /// Each expression is wrapped as an expression statement, keeping the order of the
        /// arguments.
        /// </summary>
        public XJEaseStatement(params CodeExpression[] exprs)
        {
            Single = null;
            Multiple = new CodeStatement[exprs.Length];

            for (int i = 0; i < exprs.Length; ++i)
            {
                Multiple[i] = exprs[i].ToStatement();
            }
        }

        /// <summary>
        /// These conversions let lowering code return a statement, an expression, arrays of either
        /// or a list directly as an XJEaseStatement.
        /// </summary>
        public static implicit operator XJEaseStatement(CodeStatement stmt) { return new XJEaseStatement(stmt); }
        public static implicit operator XJEaseStatement(CodeStatement[] stmts) { return new XJEaseStatement(stmts); }
        public static implicit operator XJEaseStatement(CodeExpression expr) { return new XJEaseStatement(expr); }
        public static implicit operator XJEaseStatement(CodeExpression[] exprs) { return new XJEaseStatement(exprs); }
        /// <summary>
        /// The list is copied into a new array, so later changes to the list do not affect the
        /// statement.
        /// </summary>
        public static implicit operator XJEaseStatement(List<CodeStatement> exprs) { return new XJEaseStatement(exprs.ToArray()); }
        public static XJEaseStatement Empty { get { return default(XJEaseStatement); } }

        public IEnumerator<CodeStatement> GetEnumerator()
        {
            // Empty has Multiple null, so enumerating it yields nothing.
            if (Single != null)
            {
                yield return Single;
            }
            else if (Multiple != null)
            {
                foreach (var stmt in Multiple)
                {
                    yield return stmt;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
