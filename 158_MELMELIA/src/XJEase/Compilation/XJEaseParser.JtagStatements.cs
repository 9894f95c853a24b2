/*
 * Turns raw-JTAG statements (JTAG blocks, DR/IR loads and stores, scans, state moves, waits,
 * frequency and SAFE) into CodeDom statements that call circuit syscalls, and turns set-statement
 * reads back into variable assignments. Each reducer checks operand types and context, reports
 * problems through SyntaxError and still returns something, often an empty or dummy result, so
 * parsing can continue. The shared counter m_jtagBlockDepth is raised by JtagBlockStart and
 * lowered by ReduceJtagBlock, so the two must be called in pairs. CheckInRawJtag and
 * IsOperationValid read that counter to decide where an operation may appear.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;

using Stapl;

using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.Runtime.CompilerServices;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;
using MELMELIA.Svf;
using MELMELIA.XJEase.Actions;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Compilation.Parser.Access;
using MELMELIA.XJEase.Compilation.Parser.Use;
using MELMELIA.XJEase.Compilation.Versions;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
	/// <summary>
	/// Parses XJEase source.
	/// </summary>
	partial class XJEaseParser : IDisposable
	{
		/// <summary>
		/// Yields one assignment per Read or InputRead access, in list order; other access types
		/// and access kinds other than bus or pin produce nothing.
		/// </summary>
		private IEnumerable<XJEaseStatement> ReadBackSetStatements(List<AccessBase> accesses)
		{
			// Counts only read accesses, so the third read access in the list reads element 2 of
			// the set-statement result array.
			var setStatementReturnIndex = 0;
			foreach (var access in accesses.Where(a => (a.Type == SetAccessType.Read) || (a.Type == SetAccessType.InputRead)))
			{
				switch (access)
				{
					case BusAccess busAccess:
					{
						// The width comes from the source range when there is one, otherwise from
						// the whole source. A range of 7..0 therefore gives a width of 8.
						var sourceType = busAccess.SourceRange == null ? busAccess.Source.GetWidth() :
							CalculateBitRangeTotalWidth(busAccess.SourceRange.Value.Singleton());
						
						// The indexed result is fixed to the source width, and IgnoreLhsWidth lets
						// it be assigned into a destination or destination range of a different
						// width.
						var assign = new VariableAssign
						{
							Lhs = busAccess.Dest,
							LhsBitRange = busAccess.DestRange.HasValue ? new List<BitRangeExpression> { busAccess.DestRange.Value } : null,
							Rhs = new CodeArrayIndexerExpression(CodeGenerator.GetSetStatementVariableExpression,
									new CodePrimitiveExpression(setStatementReturnIndex++))
								.OfFixedWidth(sourceType),
							IgnoreLhsWidth = true,
						};

						yield return CreateAssignment(assign);
						break;
					}

					case PinAccess pinAccess:
					{
						// Unlike the bus case, the pin result is not given a fixed width.
						var assign = new VariableAssign
						{
							Lhs = pinAccess.Expression,
							LhsBitRange = pinAccess.Range.HasValue ? new List<BitRangeExpression> { pinAccess.Range.Value } : null,
							Rhs = new CodeArrayIndexerExpression(CodeGenerator.GetSetStatementVariableExpression,
									new CodePrimitiveExpression(setStatementReturnIndex++)),
							IgnoreLhsWidth = true,
						};
						yield return CreateAssignment(assign);
						break;
					}
				}
			}
		}

		private CodeExpression GetSetStatementLocationExpression(SetStatementInfo info)
		{
			return MakeLocationExpression(info.LineNo);
		}

		private CodeExpression AddNewSetStatementList(List<CodeStatement> stmts)
		{
			// The declared variable is a List of SetStatement whose name is built from the
			// "setStatements" infix.
			return AddNewStatementList<SetStatement>(stmts, "setStatements");
		}

		/// <summary>
		/// Create a new <code>List&lt;T&gt;</code> and assign to a new temporary variable.
		/// </summary>
		/// <typeparam name="T">Type of <code>List</code> elements.</typeparam>
		/// <param name="stmts">Statement list, the new declaration/assignment will be enqueued here.</param>
		/// <param name="tempName">Infix of new variable name.</param>
		/// <returns>Expression referencing the new variable.</returns>
		private CodeExpression AddNewStatementList<T>(List<CodeStatement> stmts, string tempName)
		{
			// Using a generated temporary name keeps repeated calls in one method from declaring
			// the same variable twice.
			string varName = CodeGen.GetTemporaryVariableName(tempName);
			// Only the simple type name of T is used, so the generated code must be able to
			// resolve that name unqualified.
			var listType = new CodeTypeReference("List", new CodeTypeReference(typeof(T).Name));
			stmts.Add(new CodeVariableDeclarationStatement(listType, varName, new CodeObjectCreateExpression(listType)));
			// A field reference with a null target renders as the bare variable name, so it refers
			// to the local declared above.
			return new CodeFieldReferenceExpression(null, varName);
		}

		private CodeExpression GetOptionalNullExpression(CodeExpression expression)
		{
			// Turns a missing expression into a literal null, so optional syscall arguments can
			// always be passed.
			return expression ?? new CodePrimitiveExpression(null);
		}

		private bool FindPioPin(string pioName, int lineNo, out uint pinNumber)
		{
			var project = m_circuitState.Project;
			// The first PIO pin with an exactly matching name wins.
			var match = project.Chain.PinMapping.PioPins.FirstOrDefault(p => p.Name == pioName);

			if (match == null)
			{
				SyntaxError(MakeLocation(lineNo), $"PIO pin '{pioName}' does not exist");
				// On failure the error is already reported and pinNumber is 0, so callers should
				// check the return value.
				pinNumber = 0;
				return false;
			}

			pinNumber = match.Pin.PinNum;
			return true;
		}

		private bool IsPioPin(uint pinNum)
		{
			var pinMap = m_circuitState.Project.Chain.PinMapping;
			// Pin numbers are 1-based: pin 1 is Pins[0]. Pins used for JTAG also count as PIO
			// here.
			var usage = pinMap.Pins[(int)pinNum - 1].Usage;
			return usage == PinUsage.Pio || usage.IsJtagPin();
		}

		private bool IsOperationValid(string description, int lineNo, bool allowedInHoldoff = false, bool allowedInRawJtag = false)
		{
			// The JTAG-block check comes before the HOLDOFF check, so an operation nested in both
			// reports only the JTAG error.
			if (!allowedInRawJtag && (m_jtagBlockDepth > 0))
			{
				SyntaxError(MakeLocation(lineNo), $"Cannot {description} inside a 'JTAG' block.");
				return false;
			}

			if (!allowedInHoldoff && (m_holdoffDepth > 0))
			{
				SyntaxError(MakeLocation(lineNo), $"Cannot {description} inside a 'HOLDOFF' block.");
				return false;
			}

			return true;
		}

		private ComponentBsdlInfo GetDeviceBsdlInfo(CodeExpression deviceRef)
		{
			return GetDeviceBsdlInfo(deviceRef, out _);
		}

		private ComponentBsdlInfo GetDeviceBsdlInfo(CodeExpression deviceRef, out bool suppressMissingCompErrors)
		{
			// The device reference must be a constant string, because its value is read here at
			// compile time.
			var deviceName = deviceRef.UnwrapConstString().Value;
			var device = m_circuitQuery.FindJtagDevice(deviceName, out suppressMissingCompErrors);
			if (device == null)
			{
				// An unknown device gives ComponentBsdlInfo.Null rather than null, while
				// suppressMissingCompErrors still carries what FindJtagDevice reported.
				return ComponentBsdlInfo.Null;
			}

			return m_circuitQuery.GetBsdlInfo(device);
		}

		// Additional statement-level verification on any index expression
		private void VerifyIndexExpression(int lineNo, CodeExpression expr, string description)
		{
			// Check if it's a constant index.
			if (expr.GetXJEaseType() == ExpressionType.Integer && expr.IsConst())
			{
				// Check the index is one based (strange, but how it is).
				if (expr.UnwrapConstInt().IsZero)
				{
					// Only constant integers are checked, so a zero index computed at run time is
					// not caught here.
					SyntaxError(MakeLocation(lineNo), $"{description} is 1-based.");
				}
			}
		}

		private void JtagBlockStart(int lineNo)
		{
			++m_jtagBlockDepth;
		}

		private XJEaseStatement ReduceJtagBlock(List<CodeStatement> nestedStmts, int endLineNo)
		{
			// The depth is lowered before the wrapper is built, so the block's own end line
			// already counts as outside the block.
			--m_jtagBlockDepth;

			// Builds: Start(); bool success = true; try { body } catch (exc) { success = false;
			// throw new WrappedRawJtagException(exc); } finally { End(success); }. End therefore
			// runs on both normal and failing exits, and it is told whether the body failed.
			var setStart = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.Start()).ToStatement();

			var successVarName = CodeGen.GetTemporaryVariableName("success");
			var successVar = new CodeVariableDeclarationStatement(typeof(bool), successVarName, new CodePrimitiveExpression(true));

			var exceptionVarName = CodeGen.GetTemporaryVariableName("exc");
			var newCatch = new CodeCatchClause(exceptionVarName);
			var assignSuccess = new CodeAssignStatement(new CodeVariableReferenceExpression(successVarName), new CodePrimitiveExpression(false));
			var newThrow = new CodeThrowExceptionStatement(
					new CodeObjectCreateExpression(typeof(WrappedRawJtagException).Name,
							new CodeVariableReferenceExpression(exceptionVarName)));
			newCatch.Statements.Add(assignSuccess);
			newCatch.Statements.Add(newThrow);

			var setEnd = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.End(new CodeVariableReferenceExpression(successVarName))).ToStatement();
			setEnd.LinePragma = MakeLinePragma(endLineNo);				// not using MakeLocationExpression because we're not making an expression.

			// make sure the try-catch statement has something to attach a linepragma to
			if (nestedStmts.Count == 0)
			{
				nestedStmts.Add(new CodeCommentStatement("Placeholder") { LinePragma = setEnd.LinePragma });
			}

			var newTry = new CodeTryCatchFinallyStatement(nestedStmts.ToArray(), new[] { newCatch }, new CodeStatement[] { setEnd });

			// The start call, the success flag and the try statement are returned together, in
			// that order, as one statement.
			return new List<CodeStatement>(2) { setStart, successVar, newTry };
		}

		private void CheckInRawJtag(int lineNo, string function)
		{
			// Reports the error but does not stop the caller, which goes on to generate the call
			// anyway.
			if (m_jtagBlockDepth == 0)
			{
				SyntaxError(MakeLocation(lineNo), $"Cannot use {function} outside a 'JTAG' block.");
			}
		}

		private XJEaseStatement ReduceRawJtagDrDeviceAccess(int lineNo, CodeExpression lhs, CodeExpression width, RawJtagAssignment rhs, bool isDr)
		{
			// DR dispatch: an integer right side is a store into the device named on the left, a
			// string right side is a load from that device into the left side, and a chain range
			// is a load of the whole chain.
			if (rhs.IsExpression)
			{
				if (rhs.Expression.GetXJEaseType() == ExpressionType.Integer)
				{
					if (lhs.GetXJEaseType() != ExpressionType.String)
					{
						SyntaxError(MakeLocation(lineNo), "Invalid expression.");
					}

					return RawJtagDrDeviceStore(lineNo, lhs, width, rhs.Expression);
				}

				// A width is only meaningful for stores, so any load that has one is rejected.
				if (width != null)
				{
					SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				}

				if (rhs.Expression.GetXJEaseType() != ExpressionType.String)
				{
					SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				}

				return RawJtagDeviceLoad(lineNo, lhs, rhs.Expression, true);
			}

			if (width != null)
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
			}

			return RawJtagChainLoad(lineNo, lhs, rhs.Range, true);
		}

		private XJEaseStatement ReduceRawJtagIrDeviceAccess(int lineNo, CodeExpression lhs, CodeExpression width, RawJtagAssignment rhs, bool isDr)
		{
			// IR dispatch is chosen by the left side: a device-name string means a store, and an
			// assignable target means a load from a device or from the chain.
			if (lhs.GetXJEaseType() == ExpressionType.String)
			{
				if (rhs.IsExpression)
				{
					return RawJtagIrDeviceStore(lineNo, lhs, width, rhs.Expression);
				}

				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
			}

			else if (IsAssignableExpression(lineNo, lhs))
			{
				if (width != null)
				{
					SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				}

				if (rhs.IsExpression)
				{
					return RawJtagDeviceLoad(lineNo, lhs, rhs.Expression, false);
				}

				return RawJtagChainLoad(lineNo, lhs, rhs.Range, false);
			}

			// A left side that is neither a string nor assignable yields an empty statement.
			return XJEaseStatement.Empty;
		}

		private XJEaseStatement ReduceRawJtagChainStore(int lineNo, CodeExpression value, bool isDr, BitRangeExpression? range = null, CodeExpression width = null)
		{
			if (value.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), $"'{(isDr ? "DR" : "IR")}': assignment must be an integer.");
				// Returns the default value rather than XJEaseStatement.Empty when the value is
				// not an integer.
				return default;
			}

			// A valid width emits a chain-length call before the store. For example, DR width 32
			// emits SetDrChainLength(32) and then ChainStore.
			CodeMethodInvokeExpression setChainLength = null;
			if (width != null)
			{
				if (width.GetXJEaseType() != ExpressionType.Integer)
				{
					SyntaxError(MakeLocation(lineNo), $"'{(isDr ? "DR" : "IR")}': width must be an integer.");
				}
				else
				{
					if (isDr)
					{
						setChainLength = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.SetDrChainLength(width));
					}
					else
					{
						setChainLength = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.SetIrChainLength(width));
					}
				}
			}

			var storeStatement = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.ChainStore(new CodePrimitiveExpression(isDr), value, GetOptionalRangeExpression(range))).ToStatement();

			// The chain-length call must come first so that the store uses the new length.
			return setChainLength is null ? storeStatement : new XJEaseStatement(setChainLength.ToStatement(), storeStatement);
		}

		private XJEaseStatement RawJtagChainLoad(int lineNo, CodeExpression lhs, BitRangeExpression? range, bool isDr)
		{
			// Integer targets are accepted. A non-assignable target gets no error here, because
			// IsAssignableExpression is left to report it.
			if (IsAssignableExpression(lineNo, lhs) && lhs.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
			}

			// Checked before the load is emitted, since this statement reads from the chain.
			CheckReadInHoldoff();
			var rhs = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.ChainLoad(new CodePrimitiveExpression(isDr)));

			if (range != null)
			{
				// The range is applied to the value loaded at run time, not to the scan itself.
				rhs = ReduceArrayRangeSelection(rhs, new ArrayRange(range.Value), false);
			}

			var varAssign = new VariableAssign { Lhs = lhs, Rhs = rhs };
			return CreateAssignment(varAssign);
		}

		private XJEaseStatement RawJtagDrDeviceStore(int lineNo, CodeExpression deviceRef, CodeExpression width, CodeExpression value)
		{
			// The checks run in a fixed order and stop at the first failure, so only one error is
			// reported per statement.
			if (!IsChainDefined())
			{
				SyntaxError(MakeLocation(lineNo), "Chain not defined.");
				return XJEaseStatement.Empty;
			}

			if (value.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "'DR': invalid expression type in assignment.");
				return XJEaseStatement.Empty;
			}

			if ((width != null) && (width.GetXJEaseType() != ExpressionType.Integer))
			{
				SyntaxError(MakeLocation(lineNo), "'DR': width must be an integer.");
				return XJEaseStatement.Empty;
			}

			if (deviceRef.GetXJEaseType() == ExpressionType.String)
			{
				CheckDeviceRef(lineNo, deviceRef);
			}
			else
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				return XJEaseStatement.Empty;
			}

			// The true argument marks a DR store, and a missing width is passed as the constant 0.
			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.DeviceStoreValue(new CodePrimitiveExpression(true), deviceRef, value, width ?? CodeGen.GetConstantInteger(0)));
		}

		private XJEaseStatement RawJtagIrDeviceStore(int lineNo, CodeExpression deviceRef, CodeExpression width, CodeExpression value)
		{
			bool valueIsString = (value.GetXJEaseType() == ExpressionType.String);

			if (width != null && width.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "'IR': width must be an integer.");
				return XJEaseStatement.Empty;
			}

			if (!IsChainDefined())
			{
				SyntaxError(MakeLocation(lineNo), "Chain not defined.");
				return XJEaseStatement.Empty;
			}

			if (deviceRef.GetXJEaseType() == ExpressionType.String)
			{
				if (deviceRef.IsConst())
				{
					int deviceIndex = CheckDeviceRef(lineNo, deviceRef);

					// When both the device and the instruction are constant strings, the
					// instruction is checked against that device while compiling. CheckDeviceRef
					// returning a negative index skips the check.
					if (valueIsString && deviceIndex >= 0 && value.IsConst())
					{
						VerifyJtagInstruction(lineNo, deviceIndex, value.UnwrapConstString().Value);
					}
				}
			}
			else
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				return XJEaseStatement.Empty;
			}

			// An integer value is stored as raw IR bits (false marks IR), while a string is stored
			// as a named opcode.
			if (value.GetXJEaseType() == ExpressionType.Integer)
			{
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.DeviceStoreValue(new CodePrimitiveExpression(false), deviceRef, value, width ?? CodeGen.GetConstantInteger(0)));
			}
			else if (value.GetXJEaseType() == ExpressionType.String)
			{
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.DeviceStoreOpcode(deviceRef, value));
			}

			SyntaxError(MakeLocation(lineNo), "Invalid expression.");
			return XJEaseStatement.Empty;
		}

		private XJEaseStatement RawJtagDeviceLoad(int lineNo, CodeExpression variable, CodeExpression deviceRef, bool isDr)
		{
			if (deviceRef.GetXJEaseType() == ExpressionType.String)
			{
				// A non-constant device name cannot be checked until run time.
				if (deviceRef.IsConst())
				{
					CheckDeviceRef(lineNo, deviceRef);
				}
			}
			else
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
				return XJEaseStatement.Empty;
			}

			if (IsAssignableExpression(lineNo, variable) && variable.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "Invalid expression.");
			}

			CheckReadInHoldoff();
			var load = CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.DeviceLoad(new CodePrimitiveExpression(isDr), deviceRef));

			var assignment = new VariableAssign { Lhs = variable, Rhs = load };
			return assignment.CreateStatement(CodeGen);
		}

		private CodeStatement ReduceRawJtagScan(int lineNo, CodeExpression stateExpr, bool isDr)
		{
			string function = isDr ? "DRSCAN" : "IRSCAN";
			CheckInRawJtag(lineNo, $"'{function}'");

			// A constant or missing state is resolved while compiling; a missing state defaults to
			// PauseIR for both DRSCAN and IRSCAN.
			if (stateExpr == null || stateExpr.IsConst())
			{
				var state = (stateExpr == null) ? JtagState.PauseIR : ParseJtagState(lineNo, stateExpr, function);
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.Scan(new CodePrimitiveExpression(isDr), CodeGenerator.GetEnumPrimitive(state))).ToStatement();
			}
			else
			{
				// A state computed at run time is only type-checked here and is passed through to
				// Scan2.
				ValidateJtagStateArg(lineNo, stateExpr, function);
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.Scan2(new CodePrimitiveExpression(isDr), stateExpr)).ToStatement();
			}
		}

		private CodeStatement ReduceJtagStateStatement(int lineNo, CodeExpression stateExpr)
		{
			CheckInRawJtag(lineNo, "'JTAGSTATE'");

			// Uses the same split as the scans: a constant state is parsed to an enum now,
			// otherwise the expression is validated and passed to GotoState2.
			if (stateExpr.IsConst())
			{
				var state = ParseJtagState(lineNo, stateExpr, "JTAGSTATE");
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.GotoState(CodeGenerator.GetEnumPrimitive(state))).ToStatement();
			}

			ValidateJtagStateArg(lineNo, stateExpr, "JTAGSTATE");
			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.GotoState2(stateExpr)).ToStatement();
		}

		private CodeStatement ReduceInJtagStateStatement(int lineNo, CodeExpression stateExpr)
		{
			CheckInRawJtag(lineNo, "'INJTAGSTATE'");

			// A constant state is parsed now; otherwise the value is checked at run time through
			// InState2.
			if (stateExpr.IsConst())
			{
				var state = ParseJtagState(lineNo, stateExpr, "INJTAGSTATE");
				return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.InState(CodeGenerator.GetEnumPrimitive(state))).ToStatement();
			}

			ValidateJtagStateArg(lineNo, stateExpr, "INJTAGSTATE");
			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.InState2(stateExpr)).ToStatement();
		}

		private CodeStatement ReduceJtagWaitStatement(int lineNo, CodeExpression clocks)
		{
			CheckInRawJtag(lineNo, "'JTAGWAIT'");

			if (clocks.GetXJEaseType() != ExpressionType.Integer)
			{
				SyntaxError(MakeLocation(lineNo), "'JTAGWAIT' argument must be an integer.");
				// Returns null instead of a statement when the argument has the wrong type.
				return null;
			}

			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.Wait(clocks)).ToStatement();
		}

		private CodeStatement ReduceSetFreqStatement(int lineNo, CodeExpression freq)
		{
			CheckInRawJtag(lineNo, "'SETFREQ'");

			if (freq.GetXJEaseType() == ExpressionType.Integer)
			{
				if (freq.IsConst())
				{
					var freqConst = freq.UnwrapConstInt();
					// Width is checked before GetValue32 so that a wider constant is rejected
					// rather than cut to 32 bits. For example, 1000000 becomes 1 MHz, which must
					// lie between MinTck and MaxTck.
					bool valid = (freqConst.ValueWidth <= 32);

					if (valid)
					{
						Frequency parsedFreq = Frequency.FromHz(freqConst.GetValue32());
						valid = (parsedFreq >= Frequency.MinTck) && (parsedFreq <= Frequency.MaxTck);
					}

					if (!valid)
					{
						SyntaxError(MakeLocation(lineNo), "'SETFREQ' invalid frequency.");
					}
				}
			}
			else
			{
				SyntaxError(MakeLocation(lineNo), "'SETFREQ' argument must be an integer.");
				return null;
			}

			// Non-constant frequencies are not range-checked here.
			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.SetFrequency(freq)).ToStatement();
		}

		private CodeExpression ReduceSafeExpression(int lineNo, CodeExpression dev)
		{
			if (!IsChainDefined())
			{
				// With no chain defined, a dummy integer is returned without any error, even
				// outside a JTAG block.
				return CodeGen.DummyRight(ExpressionType.Integer);
			}

			CheckInRawJtag(lineNo, "'SAFE' expression");
			if (dev.GetXJEaseType() == ExpressionType.String)
			{
				if (dev.IsConst())
				{
					CheckDeviceRef(lineNo, dev);
				}
			}
			else
			{
				SyntaxError(MakeLocation(lineNo), "Invalid argument.");
				return CodeGen.DummyRight(ExpressionType.Integer);
			}

			return CodeGen.InvokeCircuitMethod(Syscalls.RawJtag.Safe(dev));
		}
	}
}
