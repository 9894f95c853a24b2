/*
 * Builds HTML fragments and link URLs for the output panel: toggle headers paired by id with
 * hidden divs, links that call page script to go to nets or show pin menus, and styled spans.
 * Names are packed into a URL as comma-separated fields per item and '+' between items, after
 * EscapeNetName hex-codes any separator-like character; the Decode methods undo that same form.
 * PlainTextNetFormatter renders net contents as tab-indented text through visitor callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Properties;

namespace MELMELIA.Runtime.Output
{
	/// <summary>
	/// Helper class for building HTML strings to display in the HtmlDisplay panel
	/// </summary>
	public static class OutputHtml
	{
		/// <summary>
		/// Characters written as '=' plus hex: the ',' and '+' separators, '=' itself so decoding
		/// stays unambiguous, and quotes and backslash so the URL can sit inside a quoted script
		/// argument.
		/// </summary>
		private static readonly HashSet<char> NetNameEscapeChars = new HashSet<char>() { '%', ',', '+', ' ', '=', '#', '?', '\\', '\'', '"' };

		public static string JQuerySource
		{
			get { return Resources.JQuerySource; }
		}

		public static string CreateToggleHeader(string text, string id, string headerClass)
		{
			string imageSource = Common.Html.CreateResourcesUri("closed.png").ToString();

			// The icon id is 'img_' plus the id, tying it to the div that CreateToggleDiv makes
			// with the same id.
			return
				"<h3 class=\"" + headerClass + "\">" +
				"<a href=\"javascript:Toggle('" + id + "')\"><img src=\""+ imageSource + "\" " +
				"id=\"img_" + id + "\" class=\"ct_imgtoggle\" />" + text + "</a></h3>";
		}

		public static string CreateToggleDiv(string id, string className)
		{
			// A null class name omits the attribute; the div always starts hidden and empty.
			string classAttribute = className == null ? "" : (" class=\"" + className + "\"");

			return "<div id=\"" + id + "\" style=\"display:none;\" " +
				"onpropertychange=\"HandleDivToggle();\"" + classAttribute + "></div>";
		}

		public static string MakeNetsLink(string text, IEnumerable<RTNetLink> nets, int errorMode = 0, string connTestFilePath = null)
		{
			string escaped = Common.Html.EscapeText(text);
			return EncodeNets(escaped, nets, connTestFilePath, errorMode);
		}

		public static string MakeNetsLink(string shortText, string longText, IEnumerable<RTNetLink> nets, int errorMode = 0, string connTestFilePath = null)
		{
			string shortEncoded = Common.Html.EscapeText(shortText);
			string longEncoded = Common.Html.EscapeText(longText);
			// Both texts are escaped before wrapping so the span markup itself stays intact;
			// EncodeNets inserts the text as given.
			string span = "<span id=\"netlink\"><span id=\"netlinkshort\">" + shortEncoded + "</span><span id=\"netlinklong\">" + longEncoded + "</span></span>";
			return EncodeNets(span, nets, connTestFilePath, errorMode);
		}


		public static string MakePinsLink(string text, IEnumerable<PinDescriptor> pins)
		{
			string url = EncodeLinkUrl(pins);
			string escaped = Common.Html.EscapeText(text);
			return "<a href=\"pin:" + url + "\" onmousedown=\"ShowPinMenu(event, '" + url + "')\">" + escaped + "</a>";
		}

		public static string EncodeLinkUrl(IEnumerable<DeviceDescriptor> data)
		{
			return data
				.Select(link => EscapeNetName(link.BoardName) + "," + EscapeNetName(link.Reference))
				.StringJoin("+");
		}

		public static string EncodeLinkUrl(IEnumerable<NetDescriptor> data)
		{
			return data
				.Select(link => EscapeNetName(link.BoardName) + "," + EscapeNetName(link.NetName))
				.StringJoin("+");
		}

		public static string EncodeNetLinkUrl(RTNetLink nets)
		{
			return nets.Nets
				.Select(n => EscapeNetName(n.Board.Name) + "," + EscapeNetName(n.Name))
				.StringJoin("+") ;
		}

		public static string EncodeLinkUrl(IEnumerable<PinDescriptor> data)
		{
			return data
				.Select(link => EscapeNetName(link.BoardName) + "," + EscapeNetName(link.Device.Reference) + "," + EscapeNetName(link.PinKey))
				.StringJoin("+");
		}

		/// <summary>
		/// Reverses EncodeLinkUrl for nets. Example: 'A=20B,N=2c1' splits on its only literal comma
		/// into board 'A B' and net 'N,1'. Items without a comma are skipped silently, and nothing
		/// is parsed until the result is enumerated.
		/// </summary>
		public static IEnumerable<NetDescriptor> DecodeNetUrl(string url)
		{
			foreach(var item in url.Split('+'))
			{
				var match = Regex.Match(item, "(.*),(.*)");

				if(match.Success)
					yield return new NetDescriptor(UnescapeNetName(match.Groups[1].Value), UnescapeNetName(match.Groups[2].Value));
			}
		}

		public static IEnumerable<DeviceDescriptor> DecodeDeviceUrl(string url)
		{
			foreach(var item in url.Split('+'))
			{
				var match = Regex.Match(item, "(.*),(.*)");

				if(match.Success)
					yield return new DeviceDescriptor(UnescapeNetName(match.Groups[1].Value), UnescapeNetName(match.Groups[2].Value));
			}
		}

		public static IEnumerable<PinDescriptor> DecodePinUrl(string url)
		{
			foreach(var item in url.Split('+'))
			{
				// Needs two literal commas per item, for board, device reference and pin key as
				// written by the PinDescriptor overload.
				var match = Regex.Match(item, "(.*),(.*),(.*)");

				if(match.Success)
					yield return new PinDescriptor(UnescapeNetName(match.Groups[1].Value), UnescapeNetName(match.Groups[2].Value), UnescapeNetName(match.Groups[3].Value));
			}
		}

		public static string FormatText(string text, OutputFormatSettings format)
		{
			// Text is not escaped here; it gets a styled span only when a format is given and
			// yields a style.
			if(format != null)
			{
				string style = format.CreateHtmlStyle();
				if(style != null)
					text = "<span style=\"" + style + "\">" + text + "</span>";
			}

			return text;
		}

		public static string GetTimeStampedId(int id, DateTime dateTime)
		{
			// Converting to UTC before the 'o' round-trip format makes the same instant give the
			// same id in any time zone.
			string dt = dateTime.ToUniversalTime().ToString("o");
			return $"{id}-{dt}";
		}

		private static string EscapeNetName(string text)
		{
			StringBuilder str = new StringBuilder();
			foreach(char ch in text)
			{
				// Example: ',' becomes '=2c' and ' ' becomes '=20', using lowercase hex; any other
				// character goes through HTML character escaping.
				if(NetNameEscapeChars.Contains(ch))
					str.AppendFormat("={0:x2}", (int)ch);
				else
					str.Append(Common.Html.EscapeChar(ch));
			}
			return str.ToString();
		}

		private static string UnescapeNetName(string text)
		{
			// Hex codes are restored before HTML unescaping; the pattern accepts only the
			// lowercase hex that the 'x2' format writes.
			var str = Regex.Replace(text, "=([0-9a-z]{2})", m => ParseHexChar(m.Groups[1].Value));
			str = Common.Html.UnescapeText(str);
			return str;
		}

		private static string ParseHexChar(string hex)
		{
			return ((char)int.Parse(hex, System.Globalization.NumberStyles.HexNumber)).ToString();
		}

		private static string EncodeNets(string escapedText, IEnumerable<RTNetLink> nets, string connTestFilePath, int errorMode)
		{
			// Nets of all links are flattened into one URL, so one link targets every net.
			var descrptors = nets.SelectMany(n => n.Nets).Select(n => new NetDescriptor(n.Board.Name, n.Name));
			string netUrl = EncodeLinkUrl(descrptors);

			string gotoNetOptions;
			// Without a connection-test path GotoNet gets only the event and URL; with one it also
			// gets the path, error mode and tab-joined display names.
			if (string.IsNullOrWhiteSpace(connTestFilePath))
				gotoNetOptions = "event, '" + netUrl + "'";
			else
			{
				var displayNames = nets.Select(n => n.DisplayName).StringJoin("\t");
				gotoNetOptions = string.Format("event, '{0}', '{1}', '{2}', '{3}'", netUrl, EscapeScriptString(connTestFilePath), errorMode, EscapeScriptString(displayNames));
			}

			// The '#' href with onclick returning false keeps a click from navigating; the action
			// runs on mousedown.
			return "<a href=\"#\" onclick=\"return false;\" onmousedown=\"GotoNet(" + gotoNetOptions + ");\">" + escapedText + "</a>";
		}

		private static string EscapeScriptString(string text)
		{
			StringBuilder str = new StringBuilder();
			foreach(char ch in text ?? "")
			{
				if(ch == '\\')
					str.Append("\\\\");
				else if(ch < ' ' || ch == '\'' || ch == '"' || ch == '<' || ch == '>' || ch == '&' || ch == '\u2028' || ch == '\u2029')
					str.AppendFormat("\\u{0:x4}", (int)ch);
				else
					str.Append(ch);
			}
			return str.ToString();
		}
	}
	/// <summary>
	/// Visitor writing a net's pins and nested linked or coupled nets as indented lines. The buffer
	/// is never cleared, so each Format call returns everything this instance has appended so far.
	/// </summary>
	public class PlainTextNetFormatter : INetOutputVisitor
	{
		private readonly StringBuilder m_buf = new StringBuilder();
		private string m_indent = "\t";

		public bool DisplayPinType;
		public bool DisplayPinJtagInfo;

		public string Format(NCNetBase net)
		{
			net.OutputNetInformation(this);
			return m_buf.ToString();
		}

		public string Format(RTNetBase net, bool reduceTestFixtureData)
		{
			net.OutputNetInformation(this, reduceTestFixtureData);
			return m_buf.ToString();
		}

		public override string ToString()
		{
			return m_buf.ToString();
		}

		/// <summary>
		/// The heading goes at the current depth, then depth grows one tab for its members until
		/// EndMemberNet.
		/// </summary>
		void INetOutputVisitor.StartMemberNet(string name)
		{
			m_buf.AppendFormat("{0}Linked net {1}\n", m_indent, name);
			Indent();
		}

		void INetOutputVisitor.EndMemberNet()
		{
			Outdent();
		}

		void INetOutputVisitor.StartCoupledNet(string name)
		{
			m_buf.AppendFormat("{0}Coupled net {1}\n", m_indent, name);
			Indent();
		}

		void INetOutputVisitor.EndCoupledNet()
		{
			Outdent();
		}

		void INetOutputVisitor.VisitPin(string displayName, PinDescriptor pinDescriptor, string pinName, string typeDescription, string jtagDescription)
		{
			var indent = m_indent;
			// Top-level pins get two tabs, the same depth as a first-level heading's members.
			// Example: pin 'R1' with pin name '2' at top level gives two tabs then 'R1(2)'.
			if(indent.Length == 1)
				indent += "\t";

			m_buf.AppendFormat("{0}{1}", indent, displayName);
			if(pinName != null)
				m_buf.AppendFormat("({0})", pinName);
			if(DisplayPinType)
				m_buf.AppendFormat("({0})", typeDescription);
			if(DisplayPinJtagInfo)
				m_buf.AppendFormat(" {0}", jtagDescription);
			m_buf.Append("\n");
		}

		private void Indent()
		{
			m_indent += "\t";
		}

		private void Outdent()
		{
			// Must pair with Indent; an End call when the indent is already empty makes Remove get
			// -1 and throw.
			m_indent = m_indent.Remove(m_indent.Length - 1);
		}
	}
}
