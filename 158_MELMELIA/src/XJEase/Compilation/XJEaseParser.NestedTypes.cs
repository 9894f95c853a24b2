#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 105
#pragma warning disable 219
#pragma warning disable 642
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using MELMELIA.Errors;
using System;
using System.IO;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using MELMELIA.CommonCS;
using MELMELIA.ProjectClasses;
using Action=System.Action;
using MELMELIA.XJEase.Runtime;
using System.Numerics;
using MELMELIA.Common;
using Enum = System.Enum;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Errors.Exploders;
// using MELMELIA.XJEase.Device;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Compilation.Passes;
using MELMELIA.Errors.Logging;
using MELMELIA.Errors.Util;
// using ErrorId = MELMELIA.Errors.ErrorId;
using MELMELIA.XJEase.Compilation.OptSuggest;
using MELMELIA.Logging;
// using MELMELIA.XJEase.Device.SVF;
// using DeviceInfo = MELMELIA.XJEase.Device.DeviceInfo;
using System.Diagnostics;
using MELMELIA.Preamble;
using MELMELIA.Win32;


namespace MELMELIA.XJEase.Compilation {
internal partial class XJEaseParser : IDisposable {
	
	#region BuiltinFunctionCall
	
	private readonly record struct BuiltinFunctionCall(
		string FunctionName, List<CodeExpression> Inputs, List<CodeExpression> Outputs, int LineNo,
		FunctionCallType Type);

	#endregion
	
	
	/// <summary>
	/// Add an <c>XJEaseCompatVersion</c> declaration.
	/// </summary>
	private void AddXJEaseCompatVersion(CompatVersionInfo<XJEaseCompatVersion> info) {
		m_fileState.Preamble.AddXJEaseCompatVersion(info);
	}

	private void HandleIoException(IOException ioe, MelmeliaFile file) {
		if (ioe.HResult == Win32Error.ErrorNotReady.ToHResult())
			SyntaxError(new FileLocation(m_mainFilename),
				$"{file}: {ioe.Message}");
		else
			SyntaxError(new FileLocation(m_mainFilename), $"{ioe.Message}");
	}
	
	private MelmeliaFile AddUsage(MelmeliaFile file) {
		var declaration = m_symbols.Includes.AddUsage(file.ProjectFileName);
		CodeGen.IncludeFileUsageIdentifier = declaration.AddIndex(m_mainFilename);
		return file;
	}

	#region Scope handling

	private class ControlFlowConstruct {
		public ControlFlowConstruct(ControlFlowType type) {
			Type = type;
		}
		
		private static int m_labelCounter = 1;
		private string m_label;

		public readonly ControlFlowType Type;
		public string Label => m_label ?? (m_label = MakeLabel());
		
		/// <summary>
		/// If true, this construct's end label is the target of a 'break' statement.
		/// In this case, the output code needs a label at the end of the construct.
		/// (This is typically a 'continue' in the settlement phase loop anyway, but a
		/// 'break' is used if the construct is inside another complete construct such
		/// as a nested loop.)
		/// </summary>
		public bool ContainsBreak;

		private string MakeLabel() {
			return $"breakconstruct{m_labelCounter++}";
		}

		public override string ToString() {
			return m_label == null ? Type.ToString() : $"{Type} label={m_label}";
		}
	}
	
	#endregion Scope handling

	#region Parser tables

	[GeneratedCode("lemon", "1.0-melmelia17")]
	private struct ActionEntry {
		public readonly int Lookahead;
		public readonly int Action;
		public readonly int Next;

		public ActionEntry(int lookahead, int action, int next) {
			Lookahead = lookahead;
			Action = action;
			Next = next;
		}
	}

	[GeneratedCode("lemon", "1.0-melmelia17")]
	private class yyStateEntry {
		public int HashtblStart;
		public int Mask;
		public int ActionDefault;

		public yyStateEntry(int hashtblStart, int mask, int actionDefault) {
			HashtblStart = hashtblStart;
			Mask = mask;
			ActionDefault = actionDefault;
		}
	}

	[GeneratedCode("lemon", "1.0-melmelia17")]
	private class XJEaseStackEntry {
		public int stateno;
		public int major;
	}

	[GeneratedCode("lemon", "1.0-melmelia17")]
	private class YYRULEINFO {
		public readonly int lhs;
		public readonly int nrhs;

		public YYRULEINFO(int lhs, int nrhs) {
			this.lhs = lhs;
			this.nrhs = nrhs;
		}
	}

	#endregion Parser tables

	// ReSharper disable once IdentifierTypo
	private enum ControlFlowType {
		DoWhile,
		For,
		Switch,
	}

	private delegate CodeExpression BuiltinFunctionHandler(in BuiltinFunctionCall call);
}
}
