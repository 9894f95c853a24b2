/*
 * Turns parsed print, FLUSH, holdoff, SAFE and SET statements into CodeDom statements that call
 * circuit runtime methods through CodeGen.InvokeCircuitMethod. Print functions produce one call
 * per argument. SET statements take two stages. The Reduce*Set* methods first check the mode, the
 * JTAG block depth and the types, record which buses are read or written, and return BusAccess or
 * PinAccess records. ReduceSetStatement then emits code that fills a list of SetStatement objects,
 * passes it to the SetStatementsLine syscall and reads results back when any access reads.
 * m_holdoffDepth is raised by HoldoffStart and lowered by ReduceHoldoffStatement, so every start
 * must be matched by a reduce.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.CodeDom;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using MELMELIA.XJEase.Compilation.Scanner;
using MELMELIA.Errors;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Vector;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
// using static MELMELIA.XJEase.Compilation.Scanner.Lexer;

namespace MELMELIA.XJEase.Compilation
{
	internal partial class XJEaseParser : IDisposable
	{
		/// <summary>
		/// Builds one statement per argument, choosing intCodeGen or strCodeGen by the argument's
		/// type. For example, args (1, "a") give [intCall, strCall]. An argument rejected by
		/// CheckArgs leaves a null slot at its index, so the array length always equals args.Count.
		/// </summary>
		private CodeStatement[] CompilePrintFunction(int lineNo, string xjeaseFunction, Func<CodeExpression, CodeExpression, CodeMethodInvokeExpression> intCodeGen, Func<CodeExpression, CodeExpression, CodeMethodInvokeExpression> strCodeGen, List<CodeExpression> args, CodeExpression format = null)
		{
			// A non-string format is reported and then dropped to the default, so compilation
			// carries on and later errors are still reported.
			if (format != null && format.GetXJEaseType() != ExpressionType.String)
			{
				SyntaxError(MakeLocation(lineNo), $"Format argument to {xjeaseFunction} must be a string.");
				format = null;
			}

			if (format == null)
			{
				// The default is a null literal tagged as String, so both generators always
				// receive a string-typed format expression.
				format = new CodePrimitiveExpression(null).OfXJEaseType(ExpressionType.String);
			}

			var result = new CodeStatement[args.Count];
			for (int i = 0; i < args.Count; ++i)
			{
				if (!CheckArgs(AcceptIntegersAndStrings, xjeaseFunction, args[i]))
				{
					// Skipping leaves result[i] null rather than shortening the array.
					continue;
				}

				CodeMethodInvokeExpression inv;
				if (args[i].GetXJEaseType() == ExpressionType.Integer)
				{
					inv = CodeGen.InvokeCircuitMethod(intCodeGen(args[i], format));
				}
				else
				{
					inv = CodeGen.InvokeCircuitMethod(strCodeGen(args[i], format));
				}

				result[i] = inv.ToStatement();
			}

			return result;
		}

		/// <summary>
		/// Only one or two inputs are examined. The last input is validated as a circuit item
		/// reference of the given type only when it is a string. The method returns null on every
		/// path, so it only reports errors and never replaces the call.
		/// </summary>
		private CodeExpression HandlePrintItemLinkFunction(in BuiltinFunctionCall call, CircuitItemType type)
		{
			switch (call.Inputs.Count)
			{
			case 1:
			case 2:
				CodeExpression lastarg = call.Inputs[call.Inputs.Count-1];
				if (lastarg.GetXJEaseType() == ExpressionType.String)
				{
					ValidateCircuitItemRef(call.LineNo, lastarg, type);
				}
				break;
			default:
				return null;
			}

			return null;
		}

		/// <summary>
		/// Needs at least two inputs, and every input after the first must be a string naming a
		/// valid circuit item of the given type. On success it rewrites call.Inputs in place: for
		/// example, (x, "A", "B") becomes (x, {"A", "B"}), with the texts held in a one-dimensional
		/// string array initialiser. It returns null in every case, so its only effect is that
		/// change to the list.
		/// </summary>
		private CodeExpression PreprocessPrintItemsLinkFunction(in BuiltinFunctionCall call, CircuitItemType type)
		{
			if (call.Inputs.Count < 2)
			{
				SyntaxError($"Incorrect number of arguments to {call.FunctionName}.");
				return null;
			}

			// ToList makes a separate list, so the texts survive the RemoveRange on call.Inputs
			// below.
			var texts = call.Inputs.Skip(1).ToList();

			foreach (var t in texts)
			{
				if (t.GetXJEaseType() != ExpressionType.String)
				{
					SyntaxError($"All text arguments for {call.FunctionName} must be of type STRING.");
					return null;
				}
			}

			int lineNo = call.LineNo;
			var refs = texts.ConvertAll(n => new CircuitItemRef(n, MakeLocation(lineNo)));
			// The validation result alone decides whether the rewrite happens; after a failed
			// check the inputs are left as they were.
			if (!ValidateCircuitItemRefs(lineNo, refs, type, true, null, true))
			{
				return null;
			}

			var arrayExpr = new ArrayExpression(ExpressionType.String, 1, texts);

			// Remove all but first argument and replace with initializer
			call.Inputs.RemoveRange(1, call.Inputs.Count - 1);
			call.Inputs.Add(arrayExpr.WrapInitialiser());

			return null;
		}

		/// <summary>
		/// Returns null when IsOperationValid rejects FLUSH here; otherwise it returns a single
		/// Flush syscall statement.
		/// </summary>
		private CodeStatement ReduceFlushStatement(int lineNo)
		{
			if (!IsOperationValid("use 'FLUSH'", lineNo))
			{
				return null;
			}

			return CodeGen.InvokeCircuitMethod(Syscalls.Jtag.Flush()).ToStatement();
		}

		private void HoldoffStart()
		{
			// Called before the nested statements are parsed, so checks made while they are parsed
			// can see that a holdoff is open.
			++m_holdoffDepth;
		}

		/// <summary>
		/// Emits StartHoldoff, then a try block holding the nested statements with EndHoldoff in
		/// its finally, so EndHoldoff runs even when nested code throws.
		/// </summary>
		private XJEaseStatement ReduceHoldoffStatement(List<CodeStatement> nestedStmts)
		{
			// Lowering the depth here closes the level opened by HoldoffStart.
			--m_holdoffDepth;

			var ssh = CodeGen.InvokeCircuitMethod(Syscalls.Jtag.StartHoldoff()).ToStatement();
			var seh = CodeGen.InvokeCircuitMethod(Syscalls.Jtag.EndHoldoff()).ToStatement();

			// There are no catch clauses, so exceptions still propagate after the finally has run.
			var tryBlock = new CodeTryCatchFinallyStatement(nestedStmts.ToArray(), Array.Empty<CodeCatchClause>(), new CodeStatement[] { seh });

			return new List<CodeStatement>(2) {ssh, tryBlock};
		}

		/// <summary>
		/// Same pattern as FLUSH, but the Safe syscall also receives the source location.
		/// </summary>
		private CodeStatement ReduceSafeStatement(int lineNo)
		{
			if (!IsOperationValid("use 'SAFE'", lineNo))
			{
				return null;
			}

			return CodeGen.InvokeCircuitMethod(Syscalls.Jtag.Safe(MakeLocationExpression(lineNo))).ToStatement();
		}

		/// <summary>
		/// Same as SAFE but emits the ExternalSafe syscall.
		/// </summary>
		private CodeStatement ReduceExternalSafeStatement(int lineNo)
		{
			if (!IsOperationValid("use 'EXTERNAL_SAFE'", lineNo))
			{
				return null;
			}

			return CodeGen.InvokeCircuitMethod(Syscalls.Jtag.ExternalSafe(MakeLocationExpression(lineNo))).ToStatement();
		}

		/// <summary>
		/// Handles three valid forms: an integer variable set from a bus (InputRead), a bus set
		/// from an integer (Write), and a bus set to INPUT (Input). Any other combination reports
		/// an error and yields BusAccess.Invalid. Errors from SetStmtChecks do not stop the
		/// reduction.
		/// </summary>
		private BusAccess ReduceBusSetAssignment(string lhs, BitRangeExpression? lhsRange, CodeExpression rhs, int lineNo)
		{
			BusAccess result = BusAccess.Invalid;

			SetStmtChecks(lineNo);

			if (!ReduceSymbolExpression(lhs, lineNo, out var set_type_lhs, true))
			{
				return result;
			}

			if (set_type_lhs.GetXJEaseType() == ExpressionType.Integer && rhs.GetXJEaseType() == ExpressionType.Bus)
			{
				CheckReadInHoldoff();

				var busRefs = rhs.GetBusRange();

				// With a null range list the comparison is false, so no error is reported.
				if (busRefs?.Count > 1)
				{
					SyntaxError(MakeLocation(lineNo), "Only one bit range allowed in a SET statement.");
				}

				result = BusAccess.InputRead(set_type_lhs, lhsRange, rhs);
				VariableSymbol sysym = rhs.GetVariableSymbol();
				Trace.Assert(sysym.Type == ExpressionType.Bus);
				// The bus on the right-hand side is marked as read, using the symbol's own name.
				RecordPinAccess(sysym.Name, true);
			}
			else if (set_type_lhs.GetXJEaseType() == ExpressionType.Bus)
			{
				if (lhsRange.HasValue)
				{
					// We must put a bit range in here to support mixing sizes in multiple accesses.
					set_type_lhs = AddRangeToBusExpression(set_type_lhs, lhsRange.Value);
				}
				if (rhs.GetXJEaseType() == ExpressionType.Integer)
				{
					result = BusAccess.Write(set_type_lhs, rhs);
				}
				else if (rhs.GetXJEaseType() == ExpressionType.Input)
				{
					result = BusAccess.Input(set_type_lhs);
				}
				else
				{
					SyntaxError(MakeLocation(lineNo), "Invalid assignment to a bus in SET statement.");
				}

				// This runs for every bus target, whichever right-hand branch was taken.
				RecordPinAccess(lhs, false);
			}
			else
			{
				if (rhs.GetXJEaseType() == ExpressionType.Input)
				{
					SyntaxError(MakeLocation(lineNo), "Only a bus can be set to input.");
				}
				else
				{
					SyntaxError(MakeLocation(lineNo), "Invalid assignment in SET statement.");
				}
			}

			return result;
		}

		/// <summary>
		/// Handles the :=* read form: the source must be a bus and the destination an integer
		/// variable. Because of the &amp;&amp; the destination is resolved only if the source
		/// resolved.
		/// </summary>
		private BusAccess ReduceBusSetAssignmentInOut(string lhs, BitRangeExpression? lhsRange, string rhs, BitRangeExpression? rhsRange, int lineNo)
		{
			BusAccess result = BusAccess.Invalid;

			SetStmtChecks(lineNo);
			CheckReadInHoldoff();

			if (ReduceSymbolExpression(rhs, lineNo, out var readfrom, false) &&
				ReduceSymbolExpression(lhs, lineNo, out var writeto, true))
			{
				// A bus destination is tested before the non-integer case so that it gets the more
				// specific message.
				if (writeto.GetXJEaseType() == ExpressionType.Bus)
				{
					SyntaxError(MakeLocation(lineNo), "The :=* operator can only be used to read a bus, not to write to it.");
				}
				else if (writeto.GetXJEaseType() != ExpressionType.Integer)
				{
					SyntaxError(MakeLocation(lineNo), "Destination variable in SET statement must be an integer.");
				}
				else if (readfrom.GetXJEaseType() != ExpressionType.Bus)
				{
					SyntaxError(MakeLocation(lineNo), "Expected a pin/bus variable on right hand side of SET statement.");
				}
				else
				{
					if (rhsRange.HasValue)
					{
						// We must put a bit range in here to support mixing sizes in multiple accesses.
						readfrom = AddRangeToBusExpression(readfrom, rhsRange.Value);
					}
					result = BusAccess.Read(writeto, lhsRange, readfrom);
					RecordPinAccess(rhs, true);
				}
			}
			return result;
		}

		private PinAccess ReducePioSetAssignmentWrite(int lineNo, string pin, CodeExpression value)
		{
			// An invalid value type is reported, but the pin lookup still goes ahead, so more
			// errors can be reported for the same line.
			switch (value.GetXJEaseType())
			{
			case ExpressionType.Integer:
			case ExpressionType.Input:
				break;
			default:
				SyntaxError(MakeLocation(lineNo), "Invalid assignment in SET statement.");
				break;
			}

			if (!FindPioPin(pin, lineNo, out uint p))
			{
				return PinAccess.Invalid;
			}

			// INPUT gives an Input access; any other value, including one just reported as
			// invalid, gives a Write.
			return value.GetXJEaseType() == ExpressionType.Input ? PinAccess.Input(p) : PinAccess.Write(p, value);
		}

		/// <summary>
		/// Returns the default tuple (null, 0) when the variable or pin cannot be resolved. A
		/// non-integer destination is only reported as an error and is still returned.
		/// </summary>
		private (CodeExpression dest,uint source) CheckPioSetAssignmentRead(int lineNo, string destVar, string pin)
		{
			CheckReadInHoldoff();

			if (!ReduceSymbolExpression(destVar, lineNo, out var destexpr, true))
			{
				return default;
			}
			if (destexpr.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "Invalid assignment in SET statement.");
			}

			if (!FindPioPin(pin, lineNo, out uint p))
			{
				return default;
			}

			return (destexpr,p);
		}

		private PinAccess ReducePioSetAssignmentRead(int lineNo, string destVar, BitRangeExpression? dRange, string pin, bool inputRead)
		{
			var (destexpr,srcexpr) = CheckPioSetAssignmentRead(lineNo, destVar, pin);
			// A null destination marks a failure in CheckPioSetAssignmentRead, since that method
			// returns the default tuple on failure.
			if (destexpr == null)
			{
				return PinAccess.Invalid;
			}

			return PinAccess.Read(srcexpr, destexpr, dRange, inputRead);
		}

		/// <summary>
		/// Produces one access for each pin mapped to the given pin usage, all sharing the same
		/// value. It returns an empty list when the chain is incomplete or no pin matches. The type
		/// error is reported but does not stop the reduction.
		/// </summary>
		private List<PinAccess> ReduceTapSetAssignmentWrite(int lineNo, PinUsage pinUsage, CodeExpression value)
		{
			TapPinChecks(lineNo);

			var eType = value.GetXJEaseType();
			switch (eType)
			{
			case ExpressionType.Integer:
			case ExpressionType.Input:
				break;
			default:
				SyntaxError(MakeLocation(lineNo), "Pin value must be an integer.");
				break;
			}

			var proj = m_circuitState.Project;
			if (!proj.Chain.IsChainComplete)
			{
				return new List<PinAccess>(0);
			}

			Func<uint, PinAccess> cgfn;
			if (eType == ExpressionType.Input)
			{
				cgfn = (p) => PinAccess.Input(p);
			}
			else
			{
				cgfn = (p) => PinAccess.Write(p, value);
			}

			PinMapping pmap = proj.Chain.PinMapping;
			IEnumerable<uint> vt = pmap.FindPinUsage(pinUsage);
			IEnumerable<PinAccess> argp = vt.Select(cgfn);

			return argp.ToList();
		}

		/// <summary>
		/// A destination may be an integer or a bit range over a bus variable. An incomplete chain
		/// or an unresolved destination gives an empty list. When no pin has the usage, a
		/// JtagPinNotReadable warning is emitted and the list stays empty.
		/// </summary>
		private List<PinAccess> ReduceTapSetAssignmentRead(int lineNo, string destVar, BitRangeExpression? dRange, PinUsage pinUsage, bool input)
		{
			TapPinChecks(lineNo);
			ReadTapPinChecks(lineNo, pinUsage);

			var proj = m_circuitState.Project;
			if (!proj.Chain.IsChainComplete || !ReduceSymbolExpression(destVar, lineNo, out var dest, true))
			{
				return new List<PinAccess>(0);
			}
			if (dest.GetXJEaseType() != ExpressionType.Integer && !dest.IsBitRangeInExpressionTargettingBusVar())
			{
				SyntaxError(MakeLocation(lineNo), "Invalid assignment in SET statement.");
			}

			var pinMapping = proj.Chain.PinMapping;
			IEnumerable<uint> matchingPins = pinMapping.FindPinUsage(pinUsage);
			var list = matchingPins.Select((p) => PinAccess.Read(p, dest, dRange, input)).ToList();
			if (list.Count == 0)
			{
				EmitWarning(WarningId.JtagPinNotReadable, MakeLocation(lineNo), pinUsage);
			}

			return list;
		}

		private void ReadTapPinChecks(int lineNo, PinUsage pinUsage)
		{
			// A TMS or TCK usage mapped to more than one pin cannot be read, because there would
			// be no single value to read back.
			if (pinUsage.IsTmsPin() || pinUsage.IsTckPin())
			{
				if (m_circuitState.Project.Chain.PinMapping.FindPinUsage(pinUsage).Count() > 1)
				{
					SyntaxError(MakeLocation(lineNo), $"Cannot read {pinUsage} when it is assigned to multiple pins in the pin mapping.");
				}
			}
		}

		/// <summary>
		/// Only a true rawJtagBlockOk skips the IsOperationValid check; every caller shown here
		/// uses the default.
		/// </summary>
		private void SetStmtChecks(int lineNo, bool rawJtagBlockOk = false)
		{
			if (m_mode != CompilerMode.Device)
			{
				SyntaxError(MakeLocation(lineNo), "Cannot use SET instruction within a circuit description file.");
			}

			if (!rawJtagBlockOk)
			{
				IsOperationValid("access the JTAG chain using 'SET'", lineNo);
			}
		}

		private void TapPinChecks(int lineNo)
		{
			// A depth of zero means the statement is outside every JTAG block.
			if (m_jtagBlockDepth == 0)
			{
				SyntaxError(MakeLocation(lineNo), "Can only access the JTAG pins directly inside a 'JTAG' block.");
			}
		}

		/// <summary>
		/// Record that a bus was accessed.
		/// </summary>
		private void RecordPinAccess(string busName, bool read)
		{
			// The pattern match both tests for a device file and binds devpre; for any other
			// preamble nothing is recorded.
			if (!(m_fileState.Preamble is DeviceFile devpre))
			{
				return; // this is only needed for device files.
			}

			var bus = devpre.Busses[busName];
			Trace.Assert(bus != null);
			if (read)
			{
				bus.IsRead = true;
			}
			else
			{
				bus.IsWritten = true;
			}
		}

		/// <summary>
		/// The order matters. AddNewSetStatementList adds the list's creation to result and returns
		/// a reference to it. Then the Add calls are appended, and only then the SetStatementsLine
		/// call that consumes the list. When any access reads, the returned results are turned into
		/// a list, stored in the set-statement variable and copied back by ReadBackSetStatements.
		/// </summary>
		private List<CodeStatement> ReduceSetStatement(SetStatementInfo info)
		{
			var result = new List<CodeStatement>();

			// Add to set statements.
			CodeExpression listExpressionReference = AddNewSetStatementList(result);
			bool read = AddSetsToSetStatementList(info, result, listExpressionReference);

			CodeExpression locationExpression = GetSetStatementLocationExpression(info);

			CodeMethodInvokeExpression setStatementsCall = CodeGen.InvokeCircuitMethod(Syscalls.SetStatements.SetStatementsLine(listExpressionReference, locationExpression));

			if (read)
			{
				CodeMethodInvokeExpression funcInvokeExpr = new CodeMethodInvokeExpression(setStatementsCall, "ToList");
				result.Add(new CodeAssignStatement(CodeGenerator.GetSetStatementVariableExpression, funcInvokeExpr));
				// Each read-back item converts to a sequence of statements, and SelectMany
				// flattens them into result.
				result.AddRange(ReadBackSetStatements(info.AllAccesses).SelectMany((XJEaseStatement x) => x));
			}
			else
			{
				result.Add(setStatementsCall.ToStatement());
			}

			return result;
		}

		/// <summary>
		/// Returns true if any access is a Read or InputRead, which tells the caller to emit the
		/// read-back code. Access types not listed here add nothing.
		/// </summary>
		private bool AddSetsToSetStatementList(SetStatementInfo info, List<CodeStatement> stmts, CodeExpression referenceExpression)
		{
			bool hasReads = false;
			foreach (var a in info.AllAccesses)
			{
				switch (a)
				{
				case BusAccess busAccess:
					{
						if (busAccess.Type == SetAccessType.Write)
						{
							var tmpRange = busAccess.Dest.GetBusRange();
							// Only the first bit range of the destination is checked; it is null
							// when the destination has no range.
							var dRange = tmpRange?[0];
							this.CheckAssignment(busAccess.Dest, dRange, busAccess.Source, busAccess.SourceRange);
							// GetOptionalNullExpression supplies the value argument for the
							// SetStatement constructor.
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(busAccess.Type), busAccess.Dest, this.GetOptionalNullExpression(busAccess.Source));
						}
						else if (busAccess.Type == SetAccessType.InputRead || busAccess.Type == SetAccessType.Read)
						{
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(busAccess.Type), busAccess.Source);
							hasReads = true;
						}
						else if (busAccess.Type == SetAccessType.Input)
						{
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(busAccess.Type), busAccess.Dest);
						}

						break;
					}
				case PinAccess pinAccess:
					{
						if (pinAccess.Type == SetAccessType.Write)
						{
							// For pin accesses the pin number is emitted as an unsigned integer
							// literal instead of an expression.
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(pinAccess.Type), new CodePrimitiveExpression(pinAccess.Pin), this.GetOptionalNullExpression(pinAccess.Expression));
						}
						else if (pinAccess.Type == SetAccessType.InputRead || pinAccess.Type == SetAccessType.Read)
						{
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(pinAccess.Type), new CodePrimitiveExpression(pinAccess.Pin));
							hasReads = true;
						}
						else if (pinAccess.Type == SetAccessType.Input)
						{
							this.AddToSetStatementList(stmts, referenceExpression, this.GetSetAccessTypeExpression(pinAccess.Type), new CodePrimitiveExpression(pinAccess.Pin));
						}

						break;
					}
				}
			}

			return hasReads;
		}

		private void AddToSetStatementList(List<CodeStatement> stmts, CodeExpression referenceExpression, params CodeExpression[] setStatementArgumentExpressions)
		{
			this.AddToList<SetStatement>(stmts, referenceExpression, setStatementArgumentExpressions);
		}

		private void AddToList<T>(List<CodeStatement> stmts, CodeExpression referenceExpression, params CodeExpression[] argumentExpressions)
		{
			// Emits referenceExpression.Add(new T(args)) using only T's simple name, so the
			// generated code must have T's namespace in scope.
			stmts.Add(new CodeMethodInvokeExpression(referenceExpression, "Add", new CodeObjectCreateExpression(new CodeTypeReference(typeof(T).Name), argumentExpressions)).ToStatement());
		}

		private CodeExpression GetSetAccessTypeExpression(SetAccessType type)
		{
			return this.GetEnumExpression(type);
		}

		private CodeExpression GetEnumExpression<T>(T type) where T : Enum
		{
			// Emits a reference of the form TypeName.Member, built from the enum's name and
			// ToString; for example, SetAccessType.Write gives SetAccessType.Write.
			return new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(typeof(T).Name), type.ToString());
		}
	}
}
