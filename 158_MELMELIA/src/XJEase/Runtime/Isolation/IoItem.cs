/*
 * Carries one unit of runtime output or completion state as a protobuf-serializable value, and
 * behaves like a tagged union. Type says which of the other fields mean anything. Each factory
 * method fills only the fields for its kind and leaves the rest null. The static constructor
 * registers the formatter subtype with the shared RuntimeSerializer model on first use of the
 * type. ToString shows the kind plus its payload for diagnostics.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Runtime.Output;
using MELMELIA.Serialization;

namespace MELMELIA.XJEase.Runtime.Isolation {
	/// <summary>
	/// SkipConstructor means protobuf-net does not run a constructor when deserializing, so fields
	/// come only from the stream and unset members keep default values.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	internal struct IoItem {
		/// <summary>
		/// Selects which of the other members are populated; IsEof and ToString branch on it.
		/// </summary>
		[ProtoMember(1)]
		public readonly IoItemType Type;

		[ProtoMember(2)]
		public readonly OutputTextType? OutputType;

		[ProtoMember(3)]
		public readonly OutputFormatSettings Format;

		[ProtoMember(4)]
		public readonly string Text;

		[ProtoMember(5)]
		public readonly HtmlFormatterStub Formatter;

		[ProtoMember(6)]
		public readonly uint? FunctionResult;

		[ProtoMember(7)]
		public readonly string FunctionTestSummary;

		[ProtoMember(8)]
		public readonly List<TestDetailTextSurrogate> FunctionTestDetails;

		[ProtoMember(9)]
		public readonly bool? ConditionResult;

		public bool IsEof {
			get { return this.Type == IoItemType.Eof; }
		}

		private IoItem(
			IoItemType type,
			OutputTextType? outputType = null,
			OutputFormatSettings format = null,
			string text = null,
			HtmlFormatterStub formatter = null,
			uint? functionResult = null,
			string testSummary = null,
			List<TestDetailTextSurrogate> testDetails = null,
			bool? conditionResult = null
		) : this() {

			this.Type = type;
			this.OutputType = outputType;
			this.Format = format;
			this.Text = text;
			this.Formatter = formatter;
			this.FunctionResult = functionResult;
			this.FunctionTestSummary = testSummary;
			this.FunctionTestDetails = testDetails;
			this.ConditionResult = conditionResult;
		}

		/// <summary>
		/// Runs once, on the first static member access or constructor call, so the model
		/// registration below is in place before items built by the factories are serialized.
		/// </summary>
		static IoItem()
		{
			ConfigureModel();
		}

		private static void ConfigureModel()
		{
			var model = RuntimeSerializer.Model;

			// Adds IHtmlFormatter to the shared model and declares LinkFormatter as its subtype
			// with tag 20, so formatter instances keep their concrete type across serialization.
			var item = model.Add(typeof (IHtmlFormatter), true);

			item.AddSubType(20, typeof (LinkFormatter));
		}

		public static IoItem CreateText(OutputTextType type, OutputFormatSettings format, string text)
		{
			return new IoItem(
				type: IoItemType.Text,
				outputType: type,
				format: format,
				text: text
			);
		}

		public static IoItem CreateFormatted(HtmlFormatterStub formatter)
		{
			return new IoItem(
				type: IoItemType.Formatted,
				formatter: formatter);
		}

		/// <summary>
		/// The details sequence is copied into a List because the protobuf member is a List; null
		/// stays null rather than becoming an empty list.
		/// </summary>
		public static IoItem CreateFunctionFinished(
			uint functionResult,
			string testSummary = null,
			IEnumerable<TestDetailTextSurrogate> testDetails = null)
		{
			return new IoItem(
				type: IoItemType.FunctionFinished,
				functionResult: functionResult,
				testSummary: testSummary,
				testDetails: testDetails == null ? null : testDetails.ToList()
			);
		}

		public static IoItem CreateConditionFinished(bool result)
		{
			return new IoItem(
				type: IoItemType.ConditionFinished,
				conditionResult: result
			);
		}

		public static IoItem CreateEof()
		{
			return new IoItem(type: IoItemType.Eof);
		}

		/// <summary>
		/// Payload is appended only for the four kinds with data. For example,
		/// CreateConditionFinished(true) gives "ConditionFinished (True)". A Text item whose text
		/// is null, or an Eof item, gives just the type name.
		/// </summary>
		public override string ToString()
		{
			string extra = null;

			switch (this.Type)
			{
				case IoItemType.ConditionFinished:
					extra = this.ConditionResult.ToString();
					break;
				case IoItemType.Formatted:
					extra = this.Formatter.GetType().Name;
					break;
				case IoItemType.FunctionFinished:
					extra = this.FunctionResult.ToString();
					break;
				case IoItemType.Text:
					extra = this.Text;
					break;
			}

			if (extra != null)
			{
				return string.Format("{0} ({1})", this.Type.ToString(), extra);
			}

			return this.Type.ToString();
		}
	}
}
