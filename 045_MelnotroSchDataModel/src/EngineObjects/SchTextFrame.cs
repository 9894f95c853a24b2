/*
 * Adds text content to a rectangle. Text, font, colour, alignment, wrapping, border, clipping and
 * margin live in SchDataTextFrame and are exposed through the ISch_TextFrame setters and getters.
 * The text is held in plain form with real line breaks. The encoded form is produced on demand for
 * GetState_EncodedText, the hash and export, and is decoded on input. CalculateFrameSize resizes
 * the frame to the text as measured by the supplied view, and GetState_IdentifierString gives a
 * short one-line label.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Diagnostics;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.ContainerWalker;
using Melnotro.Sch.DataModel.EngineObjects.Utils.TransformCoordinates;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.IO;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Objects.TextFrame;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchTextFrame : SchRectangle, ISch_TextFrame, SCHInterfaces.ITextFrame
	{
		public SchDataTextFrame DataObject
		{
			get { return GetDataObject() as SchDataTextFrame; }
		}

		protected SchTextFrame(SchDataTextFrame dataObject)
			: base(dataObject)
		{
		}

		public static SchTextFrame Create(SchDataTextFrame dataObject)
		{
			var textFrame = new SchTextFrame(dataObject);
			textFrame.Init();
			return textFrame;
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// Every Process call runs because | does not short-circuit. Alignment arrives as an
			// int and is cast to THorizontalAlign without a range check.
			return base.SetFromParameters(parameters)
				| ParameterUtils.Process(parameters, "LongString", new Action<string>(DataObject.SetText))
				| ParameterUtils.Process(parameters, "TextColor", new Action<uint>(DataObject.SetTextColor))
				| ParameterUtils.Process(parameters, "FontID", new Action<string>((string v) =>
				{
					// FontID arrives as a font description and is resolved to an id; a result of 0
					// or less leaves the current font unchanged.
					int fontId = SchDataFontManager.Instance.GetFontIdFromDescription(v);
					if (fontId > 0)
					{
						DataObject.SetFontID(fontId);
					}
				}))
				| ParameterUtils.Process(parameters, "ShowBorder", new Action<bool>(DataObject.SetShowBorder), new Func<bool>(DataObject.GetShowBorder))
				| ParameterUtils.Process(parameters, "Alignment", new Action<int>((int v) => DataObject.SetAlignment((THorizontalAlign)v)))
				| ParameterUtils.Process(parameters, "WordWrap", new Action<bool>(DataObject.SetWordWrap), new Func<bool>(DataObject.GetWordWrap))
				| ParameterUtils.Process(parameters, "ClipToRect", new Action<bool>(DataObject.SetClipToRect), new Func<bool>(DataObject.GetClipToRect))
				| ParameterUtils.Process(parameters, "TextMargin", new Action<int>(DataObject.SetTextMargin));
		}

		#region ISchematic_TextFrame Members

		public void SetState_FontId(int value)
		{
			this.DataObject.SetFontID(value);
		}

		public void SetState_TextColor(UInt32 value)
		{
			this.DataObject.SetTextColor(value);
		}

		public override void SetState_Text(string text)
		{
			this.DataObject.SetText(text);
		}

		public void SetState_Alignment(THorizontalAlign value)
		{
			this.DataObject.SetAlignment(value);
		}

		public void SetState_WordWrap(bool value)
		{
			this.DataObject.SetWordWrap(value);
		}

		public virtual void SetState_ShowBorder(bool value)
		{
			this.DataObject.SetShowBorder(value);
		}

		public void SetState_ClipToRect(bool value)
		{
			this.DataObject.SetClipToRect(value);
		}

		public void SetState_EncodedText(string value)
		{
			// Takes the encoded form and stores it decoded, the inverse of GetState_EncodedText.
			this.DataObject.SetText(value.DecodeMultiLine());
		}

		public void SetState_TextMargin(int value)
		{
			DataObject.SetTextMargin(value);
		}

		public int GetState_FontId()
		{
			return this.DataObject.GetFontID();
		}
		
		public UInt32 GetState_TextColor()
		{
			return this.DataObject.GetTextColor();
		}

		public override string GetState_Text()
		{
			return this.DataObject.GetText();
		}

		public THorizontalAlign GetState_Alignment()
		{
			return this.DataObject.GetAlignment();
		}

		public bool GetState_WordWrap()
		{
			return this.DataObject.GetWordWrap();
		}

		public bool GetState_ShowBorder()
		{
			return this.DataObject.GetShowBorder();
		}

		public bool GetState_ClipToRect()
		{
			return this.DataObject.GetClipToRect();
		}

		public string GetState_EncodedText()
		{
			return DataObject.GetText().EncodeMultiLine();
		}

		public int GetState_TextMargin()
		{
			return DataObject.GetTextMargin();
		}

		public void CalculateFrameSize(SCHInterfaces.ISCH_GraphicalViewInterface graphicalInterface)
		{
			// Each line is measured at the origin with the frame's font. The widest Right becomes
			// the width, and the sum of the Top values becomes the height.
			int width = 0;
			int height = 0;
			var graphicalObject = new rt_basic.TLocation { X = 0, Y = 0 };
			Basic.TCoordRect CoordRect;
			// Split treats each NewLine character as a separator. Where NewLine is \r\n, a break
			// yields an extra empty line between the two halves, and that line's measured Top is
			// also added to the height.
			foreach (var line in DataObject.GetText().Split(Environment.NewLine.ToCharArray()))
			{
				CoordRect = new Basic.TCoordRect();
				graphicalInterface.GetStringMaxMin(graphicalObject, line, DataObject.GetFontID(), ref CoordRect);
				if (width < CoordRect.Right)
				{
					width = CoordRect.Right;
				}

				height += CoordRect.Top;
			}

			// Padding: width grows by 5% and height by 20%, then both are rounded. A measured
			// width of 40 and height of 30 become 42 and 36.
			width = (int)(width * 1.05).RoundStd();
			height = (int)(height * 1.2).RoundStd();
			var location = DataObject.GetLocation();
			int textMargin = DataObject.GetTextMargin();
			// The corner is set relative to the location: X adds three margins plus the width, and
			// Y adds two margins plus the height. For location (100,200), margin 5, width 42 and
			// height 36, the corner is (157,246).
			DataObject.SetCorner(new rt_basic.TLocation
			{
				X = location.X + (2 * textMargin) + width + textMargin,
				Y = location.Y + (2 * textMargin) + height
			});
		}

		public override string GetState_IdentifierString()
		{
			var text = DataObject.GetText();
			//stretch the TextString the 80 characters limit we need to check carefully not to get an exception
			text = text.Substring(0, text.Length < 80 ? text.Length : 80);
			// Cuts at the first carriage return and then at the first line feed, so only the first
			// line of at most 80 characters is returned; "Title\r\nBody" gives "Title".
			int index = text.IndexOf('\r');
			if (index != -1)
			{
				text = text.Substring(0, index);
			}

			index = text.IndexOf('\n');
			if (index != -1)
			{
				text = text.Substring(0, index);
			}

			return text;
		}

		public override void AddFieldsToHash(IList<string> parameters)
		{
			base.AddFieldsToHash(parameters);
			this.AddFieldToHash(parameters, "FontId", DataObject.GetFontID());
			this.AddFieldToHash(parameters, "TextColor", DataObject.GetTextColor());
			this.AddFieldToHash(parameters, "Alignment", (int)DataObject.GetAlignment());
			this.AddFieldToHash(parameters, "WordWrap", DataObject.GetWordWrap());
			this.AddFieldToHash(parameters, "ShowBorder", DataObject.GetShowBorder());
			this.AddFieldToHash(parameters, "ClipToRect", DataObject.GetClipToRect());
			// The text enters the hash as an MD5 digest of its encoded form rather than as the
			// full string.
			this.AddFieldToHash(parameters, "LongString", GetState_EncodedText().FullStringMD5Digest());
			this.AddFieldToHash(parameters, "TextMargin", DataObject.GetTextMargin());
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eTextFrame;
		}

		public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleAfterImportEvent(fileFormatVersion);
			if (fileFormatVersion == TFileFormatVersion.file_format_9_3_1_8915)
			{
				// For this format the text is read from the encoded field and decoded into the
				// plain text; export does the reverse.
				DataObject.SetText(DataObject.GetEncodedText().DecodeMultiLine());
			}
		}

		public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
		{
			base.HandleBeforeExportEvent(fileFormatVersion);
			if (fileFormatVersion == TFileFormatVersion.file_format_9_3_1_8915)
			{
				// The encoded field is refreshed from the current text before export, the inverse
				// of the import step.
				DataObject.SetEncodedText(DataObject.GetText().EncodeMultiLine());
			}
		}
		#endregion
	}
}
