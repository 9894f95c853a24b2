/*
 * Collects the element names, attribute names and one run name used for the XML output log, so
 * that each name is spelled in only one place. All the XML names are lowercase and joined by
 * hyphens.
 */
namespace MELMELIA.AppsCommon.Output.Logging
{
    public static class XmlLogConstants
    {
		public const string FullOutputElement = "full-output";

		public const string HeaderElement = "header";

		public const string HtmlOutputElement = "html-output";

		public const string ProjectDescriptionElement = "project-description";

		public const string ResultElement = "result";

		public const string SerialElement = "serial";

		public const string LinkSerialElement = "xjlink-serial";

		public const string LinkNameElement = "xjlink-name";

		public const string TimeTakenElement = "time-taken";

		public const string SnippetElement = "snippet";

		public const string SnippetHtmlElement = "snippet-html";

		public const string SnippetsElement = "snippets";

		public const string SummaryElement = "summary";

		public const string TestRunElement = "testrun";

		public const string TestRunInfoElement = "testruninfo";

		public const string TestGroupElement = "testgroup";

		public const string TestFunctionElement = "testfunction";

		public const string TextOutputElement = "text-output";

		public const string UserElement = "user";

		/// <summary>
		/// This constant and XJPackVersion, UserComment and VariantName are element names too, even
		/// though they lack the Element suffix.
		/// </summary>
		public const string MELMELIAVersion = "melmelia-version";

		public const string XJPackVersion = "xjpack-version";

		public const string CircuitRefsElement = "circuit-refs";

		public const string NetRefElement = "net-ref";

		public const string DeviceRefElement = "device-ref";

		public const string PinRefElement = "pin-ref";

		public const string PlainTextElement = "plain-text";

		public const string UserComment = "user-comment";

		public const string VariantName = "variant-name";

		/// <summary>
		/// The attribute names start here, each ending in Attr.
		/// </summary>
		public const string DateTimeAttr = "datetime";

		public const string LinesAttr = "lines";

		public const string InLineAttr = "inline";

		public const string KeyAttr = "key";

		public const string NameAttr = "name";

		public const string OutputTypeAttr = "output-type";

		public const string ProfileAttr = "profile";

		public const string ValueAttr = "value";

		public const string BoardAttr = "board";

		public const string DeviceAttr = "device";

		public const string PinAttr = "pin";

		/// <summary>
		/// Unlike every other constant here, this one holds a run name with a space in it, so it
		/// cannot serve as an XML element or attribute name.
		/// </summary>
		public const string ExportedOutputRunName = "Exported Output";
    }
}
