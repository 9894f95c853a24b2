/*
 * Lists installed TrueType font families in an owner-drawn drop-down list and draws fixed-width
 * families in bold. FontEnumerator runs GDI EnumFontFamiliesEx on a display device context. Its
 * callback keeps one regular, upright, non-symbol entry per face name in a case-insensitive keyed
 * collection, and that collection is then copied and sorted by name. The combo box adds the names
 * in that order, so item index i always matches AvailableFonts[i]; SelectedFontFamily and
 * OnDrawItem depend on this match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Win32;
using Gdi = MELMELIA.Win32.Gdi;

namespace MELMELIA.Controls
{
	public class FontComboBox : ComboBox
	{
		private const int DEFAULT_SIZE = 10;

		/// <summary>
		/// Static, so every FontComboBox shares one list; FontEnumerator also keeps its own static
		/// cache of the same sorted list.
		/// </summary>
		private static List<InstalledFont> m_availableFonts;
		private static IList<InstalledFont> AvailableFonts
		{
			get
			{
				if (m_availableFonts == null)
				{
					// NOTE: Enumerating available fonts can be slow, so we make sure we only do it once.
					m_availableFonts = new List<InstalledFont>(new FontEnumerator());
				}
				return m_availableFonts;
			}
		}

		public System.Drawing.FontFamily SelectedFontFamily
		{
			get
			{
				if (SelectedIndex != -1)
				{
					try
					{
						// The FontFamily constructor throws ArgumentException when the family
						// can't be found, and the catch below then turns that into a null result.
						return new System.Drawing.FontFamily(AvailableFonts[SelectedIndex].Name);
					}
					catch (ArgumentException) { }
				}
				return null;
			}
		}

		public FontComboBox() : base()
		{
			MaxDropDownItems = 20;
			IntegralHeight = false;
			// Must stay false, because a sorted item list would no longer line up by index with
			// AvailableFonts.
			Sorted = false;
			// DropDownList blocks typing, so the selected text is always one of the enumerated
			// names.
			DropDownStyle = ComboBoxStyle.DropDownList;
			// OwnerDrawFixed sends every item's painting through OnDrawItem below.
			DrawMode = DrawMode.OwnerDrawFixed;
			// Skips the font enumeration while the designer hosts the control.
			if (!Melmelia.InDesignMode)
			{
				Populate();
			}
		}

		private void Populate()
		{
			// Suspend layout while we add the items, then resume.
			using (new ComboBoxUpdater(this))
            {
                // Adds names in AvailableFonts order, which is already sorted by name ignoring
                // case.
                foreach (InstalledFont font in AvailableFonts)
                {
                    Items.Add(font.Name);
                }

                // Select the first item.
                if (Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }
        }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index > -1)
			{
				string itemText = Items[e.Index].ToString();
				// Check if its a monospace font.
				bool isFixedWidth = AvailableFonts[e.Index].IsFixedWidth;
				// If it is a monospace font, draw it in bold.
				Font fontToUse = isFixedWidth ? new Font(e.Font, FontStyle.Bold) : e.Font;

				// Items without the Focus flag get window colours, and the focused item gets
				// highlight colours.
				if ((e.State & DrawItemState.Focus) == 0)
				{
					e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
					e.Graphics.DrawString(itemText, fontToUse, SystemBrushes.WindowText, e.Bounds.X * 2, e.Bounds.Y);
				}
				else
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
					e.Graphics.DrawString(itemText, fontToUse, SystemBrushes.HighlightText, e.Bounds.X * 2, e.Bounds.Y);
				}
			}

			base.OnDrawItem(e);
		}

		/// <summary>
		/// Matching is exact and case-sensitive; when no item matches, the current selection is
		/// left unchanged.
		/// </summary>
		public void SelectItem(string fontName)
		{
			for (int i = 0; i < Items.Count; ++i)
			{
				if (fontName == (Items[i] as string))
				{
					SelectedIndex = i;
					break;
				}
			}
		}
	}

	/// <summary>
	/// m_list exists only while EnumerateFonts runs, because the GDI callback has no other way to
	/// hand results back.
	/// </summary>
	internal class FontEnumerator : IEnumerable<InstalledFont>
	{
		private static List<InstalledFont> m_cache;

		private CaselessStringKeyCollection<InstalledFont> m_list;

		public IEnumerator<InstalledFont> GetEnumerator()
		{
			if (m_cache == null)
			{
				m_cache = EnumerateFonts();
			}
			return m_cache.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private List<InstalledFont> EnumerateFonts()
		{
			m_list = new CaselessStringKeyCollection<InstalledFont>();
			IntPtr dc = Gdi.CreateDC("Display", null, null, IntPtr.Zero);
			IntPtr ptrLogFont = IntPtr.Zero;
			if (dc != IntPtr.Zero)
			{
				try
				{
					LogFont logfont = new LogFont();
					// A default charset, pitch 0 and an empty face name ask GDI to enumerate fonts
					// of every family in every character set, so the same face can arrive once per
					// charset.
					logfont.lfCharSet = Charset.DEFAULT_CHARSET;
					logfont.lfPitchAndFamily = 0;
					logfont.lfFaceName = string.Empty;

					// The LOGFONT is copied to unmanaged memory for the call and freed in the
					// finally block.
					ptrLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(logfont));
					Marshal.StructureToPtr(logfont, ptrLogFont, true);

					// GDI calls EnumFontCallback once per font before this call returns, filling
					// m_list.
					Gdi.EnumFontFamiliesEx(dc, ptrLogFont, EnumFontCallback, IntPtr.Zero, 0);
				}
				finally
				{
					// The device context is released even if enumeration throws.
					Gdi.DeleteDC(dc);
					if (ptrLogFont != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(ptrLogFont);
					}
				}
			}
			// Copy the items out of our dictionary (a semi-concurrent operation)
			var fonts = new List<InstalledFont>(m_list);
			// Clears the callback's working collection once its items have been copied.
			m_list = null;

			// Sort the items
			fonts.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
			return fonts;
		}

		private int EnumFontCallback(ref EnumLogFontEx lpelfe, IntPtr lpntme, FontType fontType, int lParam)
		{
			string strFaceName = lpelfe.elfLogFont.lfFaceName;
			// Only TrueType fonts are kept.
			if (fontType == FontType.TrueType)
			{
				// Drops symbol-script, italic and non-Regular entries and '@'-prefixed
				// vertical-writing faces; ContainsKey ignores case, so a face seen under another
				// charset is added once.
				if (lpelfe.elfScript != "Symbol" &&
					lpelfe.elfLogFont.lfItalic == 0 &&
					lpelfe.elfStyle == "Regular" && !strFaceName.StartsWith("@") &&
					!m_list.ContainsKey(strFaceName))
				{
					// Check if the font is a monospace font.
					bool isFixedWidth = ((int)lpelfe.elfLogFont.lfPitchAndFamily & 1) > 0;
					var item = new InstalledFont(strFaceName, isFixedWidth);
					m_list.Add(item);
				}
			}
			// A nonzero return tells GDI to continue enumerating.
			return 1;
		}
	}
}
